/*
 * Works out which product edition a license key unlocks and keeps the shared key store in step
 * with that result. The constructor reads the stored key from Identifier and validates it offline
 * straight away, so Edition is set before any caller reads it. ValidateKey can be called again
 * with online set to true to ask the IOnlineMessenger for activation. Each call resets the
 * edition, message and info URL, parses and checks the key, optionally sends the activation
 * request, then picks an edition from the key's type code and the online outcome. Its last step
 * writes the key back to Identifier.Key when the edition is above Basic and blanks the stored key
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Minotec.BenchmarkUtility;
using BenchmarkClient;

namespace Minotec.PCMark7.PCMarkEssence
{
    /// <summary>
    /// Contains license key
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Public constructor     
        /// </summary>
        public LicenseManager(IOnlineMessenger onlineMessenger, string systemInfoVersion)
        {
            // A null messenger is accepted; ValidateKey then skips the online request even when
            // online is true.
            m_OnlineMessenger = onlineMessenger;

            string key = Identifier.Key;
            // Offline validation grants whatever edition the key's type code maps to, as long as
            // the key parses and passes the validity and product checks.
            ValidateKey(key, systemInfoVersion, false);
        }

        /// <summary>
        /// Current license edition
        /// </summary>
        public LicenseManager.ProductEdition Edition
        {
            get { return m_Edition; }
        }

        /// <summary>
        /// Is current license edition Professional or Developer
        /// </summary>
        public Boolean IsProOrDeveloperEdition
        {
            get { return ((m_Edition == LicenseManager.ProductEdition.Professional) || (m_Edition == LicenseManager.ProductEdition.Developer)); }
        }

        /// <summary>
        /// Current license key
        /// </summary>
        public string Key
        {
            // Reads the shared store rather than a cached field, so it reflects the blanking done
            // by ValidateKey and ClearKey.
            get { return Minotec.BenchmarkUtility.Identifier.Key;}
        }

        /// <summary>
        /// Current license key hash
        /// </summary>
        public string KeyHash
        {
            get { return Minotec.BenchmarkUtility.Identifier.KeyHash; }
        }

        /// <summary>
        /// Current license server message to be shown to user
        /// </summary>
        public string UIMessage
        {
            get { return m_UIMessage; }
        }

        /// <summary>
        /// Current license server message HTML information url
        /// </summary>
        public string InfoUrl
        {
            get { return m_InfoUrl; }
        }

        /// <summary>
        /// Returns true if the license is upgraded (that is, not Basic)
        /// </summary>
        /// <returns></returns>
        public Boolean IsLicenseUpgraded()
        {
            // Advanced, Professional and Developer all count as upgraded; ValidateKey calls this
            // after choosing the edition to decide whether to keep the key.
            return !(Edition == LicenseManager.ProductEdition.Basic);
        }

        /// <summary>
        /// Clears key
        /// </summary>
        public void ClearKey()
        {
            // UIMessage and InfoUrl are left as they were; only the key and the edition are reset.
            Minotec.BenchmarkUtility.Identifier.Key = "";
            m_Edition = ProductEdition.Basic;
        }

        #region types

        public enum ProductEdition { Basic, Advanced, Professional, Developer };

        #endregion

        public void ValidateKey(string key, string systemInfoVersion, bool online)
        {
            // Resetting first means any early way out (an unparseable key, a wrong product code,
            // an unknown type code) leaves Basic with an empty message and URL.
            m_UIMessage = "";
            m_InfoUrl = "";
            m_Edition = ProductEdition.Basic;

            //Validate key, if it is valid, set correct edition:
            LicenseKey pcmarkKey = null;
            try
            {
                // Any exception from parsing is swallowed and treated the same as an invalid key,
                // which falls through to Basic.
                pcmarkKey = LicenseKey.ValueOf(key, StringTable.Item1000());
            }
            catch (Exception)
            {
                pcmarkKey = null;
            }

            if (pcmarkKey != null && pcmarkKey.GetIsValid() && pcmarkKey.ProductCode == StringTable.Item998())
            {
                // The string produced by the parsed key replaces the caller's string, and this is
                // the value written to the store below.
                key = pcmarkKey.GetKeyString();

                // license expiration
                bool licenseRefreshNeeded = false;
                
                // online license validation succeed
                bool licenseValidatorSucceed = false;

                // When online is true but the messenger is null, both flags stay false. Type-code
                // branches then give Developer only to keys in the trial list, always give
                // Advanced, and never give Professional.
                if (online && m_OnlineMessenger != null)
                {
                    string activationID = "";
                    int debug = 0;
                    licenseValidatorSucceed = m_OnlineMessenger.RequestActivateKey(
                        // key
                        pcmarkKey.GetSha512Base64Hash(),
                        // product type
                        pcmarkKey.TypeCode,
                        // product name
                        StringTable.Item987(),
                        // products system info version
                        systemInfoVersion,
                        // and products full name
                        StringTable.Item988(),
                        // response
                        out licenseRefreshNeeded, out activationID, out debug, out m_UIMessage, out m_InfoUrl);
                    // The activation ID is stored whatever the outcome of the request.
                    Minotec.BenchmarkUtility.Identifier.ActivationID = activationID;

                    // On failure, whatever message the server returned is replaced by a fixed one.
                    if (!licenseValidatorSucceed)
                        m_UIMessage = StringTable.Item989();
                }

                // Decision per type code, with v meaning the request succeeded and r the refresh
                // flag. The first code needs offline mode, or a failed request on a key whose hash
                // is in the trial list, or v with r true. The second code is refused online only
                // when v is true and r is false. The third code needs offline mode, or v with r
                // true. Example: online, v false, second code gives Advanced; the same inputs with
                // the third code give Basic.
                if (pcmarkKey.TypeCode == StringTable.Item990())
                {
                    if (
                        ((!online) ||
                        (!licenseValidatorSucceed && m_SubscriptionTrialEditions.Contains(pcmarkKey.GetSha512Base64Hash()))
                        ||
                        (licenseValidatorSucceed && licenseRefreshNeeded != false))
                    )
                        m_Edition = ProductEdition.Developer;
                }
                else if (pcmarkKey.TypeCode == StringTable.Item991())
                {
                    if (((!online) || (!licenseValidatorSucceed) || (licenseValidatorSucceed && licenseRefreshNeeded != false)))
                        m_Edition = ProductEdition.Advanced;
                }
                else if (pcmarkKey.TypeCode == StringTable.Item992())
                {
                    if (((!online) || (licenseValidatorSucceed && licenseRefreshNeeded != false)))
                        m_Edition = ProductEdition.Professional;
                }
            }

            // store key if license is upgraded, otherwise clear it
            if (IsLicenseUpgraded())
            {
                // The key is written only when it differs, so an unchanged key causes no store
                // write.
                if (Minotec.BenchmarkUtility.Identifier.Key != key)
                    Minotec.BenchmarkUtility.Identifier.Key = key;
            }
            else
                Minotec.BenchmarkUtility.Identifier.Key = "";
        }

        /// <summary>
        /// List of sha512 hashes from subscription based trial keys.
        /// Used for offline key checking
        /// </summary>
        private List<string> m_SubscriptionTrialEditions = new List<string>()
        {
            StringTable.TrialKeyHash01(),
            StringTable.TrialKeyHash02(),
            StringTable.TrialKeyHash03(),
            StringTable.TrialKeyHash04(),
            StringTable.TrialKeyHash05(),
            StringTable.TrialKeyHash06(),
            StringTable.TrialKeyHash07(),
            StringTable.TrialKeyHash08(),
            StringTable.TrialKeyHash09(),
            StringTable.TrialKeyHash10(),
            StringTable.TrialKeyHash11(),
            StringTable.TrialKeyHash12(),
            StringTable.TrialKeyHash13(),
            StringTable.TrialKeyHash14(),
            StringTable.TrialKeyHash15(),
            StringTable.TrialKeyHash16(),
            StringTable.TrialKeyHash17(),
            StringTable.TrialKeyHash18(),
            StringTable.TrialKeyHash19(),
            StringTable.TrialKeyHash20(),
            StringTable.TrialKeyHash21(),
            StringTable.TrialKeyHash22(),
            StringTable.TrialKeyHash23(),
            StringTable.TrialKeyHash24(),
            StringTable.TrialKeyHash25(),
            StringTable.TrialKeyHash26(),
            StringTable.TrialKeyHash27(),
            StringTable.TrialKeyHash28(),
            StringTable.TrialKeyHash29(),
            StringTable.TrialKeyHash30(),
            StringTable.TrialKeyHash31(),
            StringTable.TrialKeyHash32(),
            StringTable.TrialKeyHash33(),
            StringTable.TrialKeyHash34(),
            StringTable.TrialKeyHash35(),
            StringTable.TrialKeyHash36(),
            StringTable.TrialKeyHash37(),
            StringTable.TrialKeyHash38(),
            StringTable.TrialKeyHash39(),
            StringTable.TrialKeyHash40(),
            StringTable.TrialKeyHash41(),
            StringTable.TrialKeyHash42(),
            StringTable.TrialKeyHash43(),
            StringTable.TrialKeyHash44(),
            StringTable.TrialKeyHash45(),
            StringTable.TrialKeyHash46(),
            StringTable.TrialKeyHash47(),
            StringTable.TrialKeyHash48(),
            StringTable.TrialKeyHash49(),
            StringTable.TrialKeyHash50()
        };

        /// <summary>
        /// Every ValidateKey call resets this to Basic before evaluating, so no edition survives
        /// from an earlier call.
        /// </summary>
        private ProductEdition m_Edition = ProductEdition.Basic;
        private string m_UIMessage = "";
        private string m_InfoUrl = "";
        private IOnlineMessenger m_OnlineMessenger = null;
    };
}
