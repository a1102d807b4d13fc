using System;
using System.Threading;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.Sleeper
{
    class Program
    {
        static void Main(string[] args)
        {
            //workloadtool takes only the IWorkloadContent interface,
            //so we have to interface the interacting app separately
            IWorkloadContent content = new SleeperContent();
            // The threaded runner calls the content's phases; Main does nothing else.
            WorkloadTool.RunWorkloadContentThreaded(content);
        }
    }//Program

    class SleeperContent : IWorkloadContent
    {
        /// <summary>
        /// Volatile because Cancel and Finish are called from another thread while Work polls these
        /// flags.
        /// </summary>
        volatile bool m_Cancel = false;
        volatile bool m_Finish = false;
        
        ISettingsParser m_Settings = null;
        IWorkloadResultBuilder m_ResultBuilder = null;

        //load settings from xml and set or default

        private int m_SingleInitTime = 1000;
        private int m_InitTime = 1000;
        private int m_RunTime = 5000;
        private int m_WorkExtraDelay = 1000;
        private int m_DeinitTime = 500;
        
        public SleeperContent()
        {
            //sample builder
            m_ResultBuilder = BenchmarkUtilityFactory.CreateWorkloadResultBuilder();
        }

        public void Settings(ISettingsParser settings)
        {
            //load from xml
            m_Settings = settings;
            // Settings are read as long and cast to int; a value above int.MaxValue wraps, and a
            // negative result makes Thread.Sleep throw unless it is -1, which sleeps forever.
            m_SingleInitTime = (int)m_Settings.GetLongValue("single_init_time", m_SingleInitTime);
            m_InitTime = (int)m_Settings.GetLongValue("init_time", m_InitTime);
            m_RunTime = (int)m_Settings.GetLongValue("runtime", m_RunTime);
            m_WorkExtraDelay = (int)m_Settings.GetLongValue("work_extra_time", m_WorkExtraDelay);
            m_DeinitTime = (int)m_Settings.GetLongValue("deinit_time", m_DeinitTime);
        }//Settings

        /// <summary>
        /// Only waits the configured time; every phase reports success.
        /// </summary>
        public WorkloadContentResult SingleInit()
        {
            Thread.Sleep(m_SingleInitTime);
            return WorkloadContentResult.OK;
        }//SingleInit

        public WorkloadContentResult Init()
        {
            Thread.Sleep(m_InitTime);
            return WorkloadContentResult.OK;
        }//Init

        public WorkloadContentResult Work()
        {
            //this is sleepers workload
            Thread.Sleep(m_RunTime);

            //if we have a listener, notify it that we enter the extra work phase
            if (EnterWorkExtra != null)
                EnterWorkExtra(this, new EventArgs());

            // Exits only after Cancel or Finish sets a flag; with neither, Work never returns. A
            // flag is seen at most one m_WorkExtraDelay later, e.g. 1000 ms.
            while (!m_Cancel)   //naive workaround to deal with joining issues
            {
                if (m_Finish)
                    break;

                // A delay of 0 makes this loop spin, yielding the thread without waiting.
                Thread.Sleep(m_WorkExtraDelay);
            }

            return WorkloadContentResult.OK;
        }

        public event EventHandler EnterWorkExtra;

        public void Finish()
        {
            m_Finish = true;
        }

        public bool Deinit()
        {
            Thread.Sleep(m_DeinitTime);
            return true;
        }

        public void Cancel()
        {
            m_Cancel = true;
        }

        public string Results()
        {
            //add at least one result, so the result file gets created
            m_ResultBuilder.AddPrimaryResult("", 1);
            return m_ResultBuilder.GetXMLString();
        }//Results

        public void Cleanup()
        {
            //cleanup, if needed in something
        }//Cleanup

    }//SleeperContent

}
