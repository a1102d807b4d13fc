/*
 * Decides which product edition a license key unlocks and keeps the stored key in step with that
 * decision. The constructor checks the key already held by Identifier offline, and later calls to
 * ValidateKey may check online through the messenger. When that online check runs, the messenger
 * also supplies the message and info link shown to the user. Each validation starts from Basic and
 * raises the edition only for a parsed, valid key of this product whose type and activation result
 * meet a rule. A key that earns nothing is cleared from Identifier.
 */
using System;
using System.Collections.Generic;
using Minotec.BenchmarkUtility;

namespace Minotec.PCMark7.PCMarkEssence
{
   public class LicenseManager
   {
      /// <summary>
      /// May be null; then an online validation skips activation and proceeds as if activation had
      /// failed.
      /// </summary>
      private IOnlineMessenger m_OnlineMessenger;

      private ProductEdition m_ProductEdition;
      /// <summary>
      /// UIMessage and InfoUrl are reset on each validation and filled from the activation reply,
      /// so they stay empty after an offline check.
      /// </summary>
      private string m_UIMessage = "";
      private string m_InfoUrl = "";

      public enum ProductEdition { Basic, Advanced, Professional, Developer };

      public ProductEdition Edition { get { return m_ProductEdition; } }
      public bool IsProOrDeveloperEdition { get { return m_ProductEdition == ProductEdition.Professional || m_ProductEdition == ProductEdition.Developer; } }
      public string Key { get { return Identifier.Key; } }
      public string KeyHash { get { return Identifier.KeyHash; } }
      public string UIMessage { get { return m_UIMessage; } }
      public string InfoUrl { get { return m_InfoUrl; } }

      /// <summary>
      /// Hash strings compared with the key's hash, so a developer key can still count when online
      /// activation fails.
      /// </summary>
      private List<string> m_DevKeyList = new List<string>()
      {
         "PxNTw2vMIhAmVlX+9Yj+4DhWDYJ4Mxn54o53WvaNJX9l5wzInCQ0wZtVLCahm50ZyU644kXXhhJzI4xJfnG8Sw==",
         "AVt1lBRVNp53+/MBdW7NuAXaUDIonR+gzCaDsuKqwT5tMnfmJscZ5KXmP2sEFK3l0gmc5RQ/UScJFqJetltRwA==",
         "aqYOPBIU1n0bMx1TTbWMYT8nb+6nYAa6YV4BL/Zjw6CiG55ycbJFZ9NSWcRuuBOTwaks0nBLI3ZEVEeyIHfHcQ==",
         "C3jY/8icWOlxiGPGIwNZe5iYWGYsj2BgpGcTvePzf+KgOsALcEdN4xUVKxFOWBFcj77pZ+wtjbOYZFzS03DBLg==",
         "626dqAUEDJD9FZiXpjbV0b42QzkyhsAhf9bHdTmgxDqJRe3TGIFd8aQlGEc7t+obl36xPags8hgn19mkaiz+nQ==",
         "+DF28Z102KulLT7y5uL+7yFpCTkAPMP4NlrxWmgn/KauJuSgjTU2EypeRCzksI1jWBcXbHfr9qkBK/RnSQk1DQ==",
         "tlpxSNv1nAq0kmOBMkDs4/8aKhdfaB6Idr/ZH98jBZvmgxUHTmUK8IOO/bLMAXeFlAx9IttsYg6I19Y8mrHzGQ==",
         "YyzpkRKF7/eH1wcQC4UgsvbqrhwucSh4/ypvPqeasv7dQfyvTpbl1RWIqi7UxW2o+GmcYqEFFffYVIFqY93gag==",
         "b0+jkgrc7FQ9fIIFfysRZJ1nVrVqPpMgZ8whXAO1qusAX8qr1Cu4+kgLa4Dc97N7v6lIUe0zPpmpo1A4qYY9hQ==",
         "MHxhd9INsEEwKQpiXBF1QeSZIfCkHBTY8DG8HBQbQSna3y06kdUpTiPPge+xYoyX/6Mh3apWkEEybY+RfUE1dg==",
         "DDfHcmUAfjPJeWX79XdRK97U17bHzZv1mNK9uuLgQPkJQxPohneE+oBbMSps578gXDiVYOr2dYhKZ9BZ89OWWw==",
         "4WFL3sD7LdceQ3JlS7i+upzoV7WweqM06ZuG51oxpDeskrIXL9hm5qVVpfrveYol8LG3GKt/PbKv8k3zQl4H0g==",
         "Qgjf/Gql40kKrCuGUjLp+rQgtbEfL4EE5shw4UTFwoMByUzioaqkd4ngyGkZlUQNQZg65bmDJHl4tDboRvrhjw==",
         "3zdqVxPehRT6au0H+PfqJrvsJD0sYMK9sTBxUGYO6YVKEYjnMI2uNXMqY6l9hD4B+9wgrEgraTZqukvXGb4HLQ==",
         "fqVbjztQlRfsks5MZFmPumQjuxfhKnUQ2dzlpenyqbVuvEL9v4F061StL2oXyUjsfD/lXXkt4JinqTvkBCeuoA==",
         "56TAjwG2lCuhb2j3eqpcUBxTgfqavMvbnr8joESPRQU8kfYcUInde6atsYOZJKBcjAjNySfxx7WaK3OXLhOxZw==",
         "jj+w9Qu4hbGJjgWpCFUQSIMv6pXWoOdYugDTi2xm5q9vimyJ15NMZ+AFM/LtqbE5JsoNIZzhhwXa5PoqoYdhoQ==",
         "FtFkkG57VyjSFwgbc3WeihMG0cbk1TlMOILCzXFDBb6Rl0n2pGzkFoAQvsvQhTQZDS+uJFe1N81L7TXbLQJv+w==",
         "ibll2FF/xofjBDck1wY8yazOjZblqZq0TJObD0xsDxI172ffH7qyvy3ksqfAd7sZ9eU33Cq1P93KH0PG9hFzZQ==",
         "bLVfNM3kOEXS6PCiBzg1KQjpJtsFBaXXThIAODhSYchbUSjvAB9SnkdS+mtkskrDSEDfSy+Cs3JVGTisdCL+5w==",
         "LB7ynb8vMvcLjAm+TH/j8x6czGcfh+kVmbvI8JslrNX8fGNM8NZV70aldVcdgRAWmd584YG9ITjSP84VRravAg==",
         "OF3nxaT/0ZssQj/QAf8l/4cUpSMmg0FALyXacBCmkJFRYD/dXTmNsu0/xoYbZ7CjgYp1/QfBaJgpC3MudUaEmQ==",
         "BH0W/atk7K0Nz3ftD91mRg/VhVodqOhCVYBuOJuUphK97T/6LPR0PoaMom2dxjqLUC0M1nNEbr2hmmXG4aBw8A==",
         "SMYX7OUbiE6J7RRhp8DX+NhQzoUTKQgKWKY0YX50HVDKfj+CttarvXdWx36Pmh7o5exabD2GERxjXvt6A8UEiQ==",
         "hLdL26UD8MzFQquv6UtjKRC4pMhTVBCk6JkShSAOTs2XkqtioCpY4VD7hx1bLwcSsdq5BCJoZvdam+Z9zRCDJA==",
         "WwOoeaQqXIEUTU93bNvsgvyodk3JbKQRxP+ht/r+wsumEGPNOihVZ/VBKQpQtVbgl1e2ZHCm9DETQrpsr1MXXA==",
         "lQyYUWpuOL3f3buXsOa/J1amsj7M8Qv4NmCxKjZfcWyIYSBUn7Kd2cYeqv9lbfIuuQjvRue6zl1TC1L/o+b5kQ==",
         "E6wE8oYrm+kjxgO731UmkDZydQxfTvQqls3piEpyuY2Ql+0AevsC8UGGS+Ph05ImYxCo9O4b2TDox9uBCMmzxg==",
         "9XWHGZKVM8Gs14kfiuRq/h0W1fkVDbm8jNKdAEUYv4ZgljlafSfgat6rsrb1/ONR5couEIL7tGS+ofLtd31v2Q==",
         "mTaz8UHzZIbOw2NZlOiX9F/VG3DXqfIQgf+SXWMQU4PmJiXOKNitVl9kDzlNHxjfZhj9Bu1bZvJzgGGIOUd7UA==",
         "QPlyz0JlW43HJ43wm7U+M5MTRXTweslVRVa03aon4806FBYiXGAtpHiU+5Irw5DByfQQgsTRZmTQCLmXnc846A==",
         "aVvAuDFZmzCtb1sLn8OUV8SBpZQrsD30Okvu/g5oJKwo8SOQ9EAqMzL/FiBYSVnN9xrp1w9IYomwnDp6uSWdrQ==",
         "RcQcLEkHQwagEzZilOh32p0fHoJG1/GPovgLee1vV0H0Xqh6YhCvA4g6MN2SRTyslQg7yRL7LGmOL6tQTKYYXQ==",
         "xN599ZLjWHWXSKlHb4/UxgOU8RO5GnqVqBzFFwdNTYHXlXf4RwMDAjmBZrHNWWaBqHcVUkv4MthBhxSoyHjPqg==",
         "//FFjgwjB/V8GPc+/xDlKj+HM6fqGJrAzaUFSV8g1BVcNWu/oLU/++EDmA5ROHE/hXJcOYj52FR/rDCscEHAqQ==",
         "MgECnUP0RQBHZ3kaJghxY5X0UNQaqqlUFLB9WUxPtk93pFwXdAmx3gHnaRtrz1hX5Ns4xFUIaMg+cLmF8fozTQ==",
         "m6kEHr8m1ik6roBQgTOLHIO038A9DF4NU2RcEgWQBy4RtNbUCGLxz5DZxaMAUcxPSIxnZKNZKadoNqLRyjL9gQ==",
         "/OXiQVpe6bgC5rratSbBfgCaUHGj5MxcsNyHvugJvAwSSwoAGXd80qt+Ihc7vDinZzx6CSAGRbWV9jAasqP3Ow==",
         "VRaTfJS7Vc/o2ySIBZ2pWY7snuc+009lxDEmAvStPrYOwFg1vOg6m+xdUyuAr8fH2byI6Nh1nrivZNuk/3wNxw==",
         "gxtistY+NfmQ/C1OHlL+DwJiK6CYzTwM3dG5ICsrl5b6wYutZW7242j5ABB0fz7VsWDnyV772RYdEC/8Is6aXA==",
         "vph9HKESYXeb/TeVzdfHy3DK5jcooA84dVlQFi6f7jjxH2NQOxI2j+HWgkYnWiUMjBoQSbDw0KjIKuM4fjWuAw==",
         "AvHT7kBx8CbV0mPm9t271rQgXMR2TyK0NGxBhhqyM2PFWw6FfhHjxcxytvmTAHvu2xDL7ke6AY1QCdCytEsfmA==",
         "wbJTwToQCgwVhYXrIBQn9IHfSXFtoYs/ZJmKnhOu1W52X6lLEpW9cTywvP0RQdj0AlJNRlgviINC8Z2yx2fb+w==",
         "In+V1Z0E999qOXDWtL1YZddIAgtbXgyVrNM41IEROxGbB2GiWG4fTJtHXNI9rTJk/FzGN+munSRGLxirYF6g2w==",
         "bfmyYXX+JA+cqO9JexhoC4h5tzVOTCjdGxhz46cfgs76iwu3pxQHnz3ZL6WRzgpK62o7AJOCBq/4NBTg7SnDCA==",
         "Jgw5swyXv/SWYHtGkzxV2g2WW78DLiMsPmxEhgolbosmLwpUoXVJDZYyW71nzvpT1DnyYfp78iOm7xC4GlaB4w==",
         "BktIhiMdOI7GE+bOo2uCtF9oUVDc3w16W5ybXiLbQU0RaY9tuAOPdJ2abB+/+ssqoGo4KeAy3zR5Yv8lNR5pfg==",
         "hLBSd4Gv6j/Aibxferbc94ADo/cRDaUZcacAA8azXJ4RI94nXqyG0jPVQTIVZ26mZ2zyP9bpxgICqQOW+vsEKQ==",
         "mWzzMjKFIjHso/0JUB29o7Up3UzwH4QtH8gPxSjzA9DP6XVy/P3nWgnTKL3n2n/5DcvnqM3ZBB0MtX97G5KldA==",
         "YR/SC/yoJbGttMpxbRVPB/d/F/VwLSzneSRCm+mVV8gShA8mJ795h/hwLTDOJD7x5gTZk0jGFJ4dTTCyhkgTRw=="
      };

      /// <summary>
      /// Checks the stored key with online set to false, so a valid key regains its edition at
      /// startup without any network call.
      /// </summary>
      public LicenseManager(IOnlineMessenger onlineMessenger, string systemInfoVersion)
      {
         m_OnlineMessenger = onlineMessenger;

         string key = Identifier.Key;
         ValidateKey(key, systemInfoVersion, false);
      }


      /// <summary>
      /// Any edition above Basic counts as upgraded.
      /// </summary>
      public bool IsLicenseUpgraded()
      {
         return !(Edition == ProductEdition.Basic);
      }


      /// <summary>
      /// Clears the stored key and the edition, while UIMessage and InfoUrl keep their last values.
      /// </summary>
      public void ClearKey()
      {
         Identifier.Key = "";
         m_ProductEdition = ProductEdition.Basic;
      }


      /// <summary>
      /// The edition is recomputed from scratch on every call, so a failed check drops a previously
      /// upgraded manager back to Basic.
      /// </summary>
      public void ValidateKey(string key, string systemInfoVersion, bool online)
      {
         m_UIMessage = "";
         m_InfoUrl = "";

         m_ProductEdition = ProductEdition.Basic;
         LicenseKey lkey = null;
         try
         {
            // Any parse exception becomes null, so malformed or empty input falls through to Basic
            // instead of throwing.
            lkey = LicenseKey.ValueOf(key, "<license-key-secret>");

         }
         catch (Exception)
         {
            lkey = null;
         }

         if (lkey != null && lkey.GetIsValid() && lkey.ProductCode == "PCM7")
         {
            // The parsed key's string form replaces the caller's text, and this form is what gets
            // stored at the end.
            key = lkey.GetKeyString();

            bool hwlimit = false;
            bool activationSuccess = false;
            if (online && m_OnlineMessenger != null)
            {
               string activationId = "";
               int activationCount = 0;

               // The message and link out parameters write straight into the fields. The
               // activation ID is stored in Identifier whether or not activation succeeded.
               activationSuccess = m_OnlineMessenger.RequestActivateKey(lkey.GetSha512Base64Hash(), lkey.TypeCode, "1.4.0", systemInfoVersion, "en_US", out hwlimit, out activationId, out activationCount, out m_UIMessage, out m_InfoUrl);
               Identifier.ActivationID = activationId;

               if (!activationSuccess)
               {
                  // On failure the returned message is replaced with a generic connection hint,
                  // while InfoUrl keeps whatever the call returned.
                  m_UIMessage = "Online verification failed. Please verify that there is a working internet connection and try again.";
               }
            }

            // A developer key qualifies in three cases: always offline, online with a failed
            // activation only if its hash is listed, and online success only when hwlimit came
            // back true. If online is true but there is no messenger, activationSuccess stays
            // false, so only listed hashes qualify.
            if (lkey.TypeCode == "DEV" && (!online || (!activationSuccess && m_DevKeyList.Contains(lkey.GetSha512Base64Hash())) || (activationSuccess && hwlimit != false))) //Developer also allowed 'offline'.
            {
               m_ProductEdition = ProductEdition.Developer;

            }
            else if (lkey.TypeCode == "ADV" && (!online || !activationSuccess || (activationSuccess && hwlimit != false)))  //Advanced does not have vsync issue so no activation needed.
            {
               // An advanced key qualifies offline or after any failed activation. It stays Basic
               // only when activation succeeded with hwlimit false.
               m_ProductEdition = ProductEdition.Advanced;

            }
            else if (lkey.TypeCode == "PRO" && (!online || (activationSuccess && hwlimit != false)))
            {
               // A professional key needs offline mode or a successful activation with hwlimit
               // true, so a failed or skipped activation leaves it at Basic.
               m_ProductEdition = ProductEdition.Professional;
            }
         }



         // Storing the key only when the edition was raised, and blanking it otherwise, means the
         // constructor's next offline check sees either a key that worked or nothing. For example,
         // a PRO key validated online whose activation fails stays Basic, so the stored key is
         // cleared.
         if (IsLicenseUpgraded())
         {
            // Skips rewriting the stored key when it already matches the parsed form.
            if (Identifier.Key != key)
            {
               Identifier.Key = key;
            }
         }
         else
         {
            Identifier.Key = "";
         }
      }

   }
}
