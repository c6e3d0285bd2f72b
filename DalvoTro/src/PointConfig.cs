/*
 * Determines the application's licence state and reads and writes its settings. Settings are
 * stored as string values under a per-user registry key and a machine-wide registry key.
 * CheckRegStatus first validates a serial and key pair against a check number, taken from an INI
 * file or registry value, or derived from a network adapter's address. Failing that, it checks a
 * trial window against a hex-encoded install date and a saved last-run date, and records the
 * outcome in the shared static fields Registration and RemainingTrialDays.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Net.NetworkInformation;
using System.Globalization;

namespace DalvoTro
{
    partial class PointConfig
    {
        public static string USER_KEY_PATH = "Software\\DalvoTro";
        public static string COMMON_KEY_PATH = "Software\\SymeRex\\DalvoTro";

        /// <summary>
        /// Stays Free until CheckRegStatus runs and sets it to Registered, OnTrial or Free.
        /// </summary>
        public static RegStatus Registration = RegStatus.Free;
        public const int TRIAL_PERIOD_DAYS = 30;
        /// <summary>
        /// Starts at the full period and changes only when CheckRegStatus finds the install is on
        /// trial.
        /// </summary>
        public static int RemainingTrialDays = TRIAL_PERIOD_DAYS;

        // Get user config

        internal static string GetUserConfig(string strConfigName, string strDefaultValue = "")
        {
            // A missing key, a missing value and an empty stored string all come back as "", so
            // all three yield the default.
            string result = GetRegKeyValue(strConfigName, USER_KEY_PATH, Registry.CurrentUser);
            if (result == "")
            {
                return strDefaultValue;
            }

            return result;
        }

        //  Save user config.
        internal static bool SaveUserConfig(string strConfigName, string strValue)
        {
            // CreateSubKey opens the key or creates it, so a first save works on a clean profile.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_KEY_PATH);
            if (key == null)
            {
                return false;
            }
            key.SetValue(strConfigName, strValue);
            return true;
        }

        //  Get common config.
        internal static string GetCommonConfig(string strConfigName, string strDefaultValue = "")
        {
            string result = GetRegKeyValue(strConfigName, COMMON_KEY_PATH, Registry.LocalMachine);
            if (result == "")
            {
                return strDefaultValue;
            }

            return result;
        }

        //  Get registry value.
        private static string GetRegKeyValue(string strValueName, string strKeyPath, RegistryKey regKeyRoot)
        {
            RegistryKey keyTitanPoint;

            keyTitanPoint = regKeyRoot.OpenSubKey(strKeyPath);
            if (keyTitanPoint == null)
            {
                return "";
            }
            // The cast assumes a string value, and a missing value gives null, which is mapped to
            // "".
            string result = (string)keyTitanPoint.GetValue(strValueName);
            if (result == null)
            {
                return "";
            }
            return result;
        }

        /// <summary>
        /// Reads two hex digits per character, so it can only produce characters 0 to 255, e.g.
        /// "4142" becomes "AB".
        /// </summary>
        private static string HexToStr(string strHex)
        {
            string result = "";
            for (int i = 0; i < strHex.Length; i += 2)
            {
                char c = (char)(int.Parse(strHex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
                result += c;
            }
            return result;
        }

        /// <summary>
        /// Emits UTF-16 little-endian bytes as hex behind an "&amp;H" marker, e.g. "A" gives bytes
        /// 41 00 and so "&amp;H4100". Empty input gives "" with no marker.
        /// </summary>
        public static string StrToHexW(string inputStr)
        {
            string result = "";
            byte[] temp = Encoding.Unicode.GetBytes(inputStr);
            for (int i = 0; i < temp.Length; i++)
            {
                string hexStr = temp[i].ToString("X2");
                result += hexStr;
            }
            if (result.Length > 0)
            {
                result = "&H" + result;
            }

            return result;
        }

        public static string HexToStrW(string inputHex)
        {
            string result = "";
            // Input without the "&H" marker, or with nothing after it, decodes to "".
            if (inputHex.Length > 2 && inputHex.Substring(0, 2) == "&H")
            {
                // Each character takes four hex digits stored low byte first, so "&H4100" swaps to
                // "0041", which is 'A'.
                for (int i = 2; i < inputHex.Length; i += 4)
                {
                    //Swap the two bytes of a UTF-16 code unit
                    string byteHex = inputHex.Substring(i + 2, 2) + inputHex.Substring(i, 2);
                    //Convert the hexadecimal code into a character
                    string tempStr = Convert.ToChar(Convert.ToInt32(byteHex, 16)).ToString();
                    result += tempStr;
                }
            }

            return result;
        }

        public static string EncryptKey(string textToEncrypt)
        {
            int encr = 0;
            for (int i = 0; i <= textToEncrypt.Length - 1; i++)
            {
                // Each character code is added along with 327 times its 1-based position, e.g.
                // "AB" gives 65+327 = 392, then 392+66+654 = 1112.
                encr = (int)encr + Convert.ToInt32(textToEncrypt[i]) + ((int)i + 1) * 327;
            }
            return encr.ToString();
        }

        internal static string GetLastDateString()
        {
            string hexString = GetUserConfig("LastDate", "");
            return HexToStrW(hexString);
        }

        internal static void SetLastDateString(string strLastDate)
        {
            string hexString = StrToHexW(strLastDate);
            SaveUserConfig("LastDate", hexString);
        }

        internal static string GetInstallDateString()
        {
            string hexString = GetCommonConfig("Date", "");
            // Uses the single-byte decoder, unlike the last date, which uses the "&H" UTF-16 form.
            return HexToStr(hexString);
        }

        internal static void CheckRegStatus()
        {
            // A valid serial and key pair short-circuits the trial logic entirely.
            if (CheckDalvoTroMp4Register())
            {
                PointConfig.Registration = RegStatus.Registered;
                return;
            }

            PointConfig.Registration = RegStatus.Free;

            DateTime timeNow = DateTime.Now;

            string strLastDate = GetLastDateString();
            if (strLastDate != "")
            {
                // Both stored dates are expected as yyyyMMdd, the same form written back on the
                // next steps.
                int lastsYear = int.Parse(strLastDate.Substring(0, 4));
                int lastsMonth = int.Parse(strLastDate.Substring(4, 2));
                int lastDay = int.Parse(strLastDate.Substring(6, 2));
                DateTime timeLastCheck = new DateTime(lastsYear, lastsMonth, lastDay);
                TimeSpan t = timeNow - timeLastCheck;
                // A clock earlier than the last recorded run leaves the status Free and skips
                // updating the last date.
                if (t.TotalDays < 0)
                {
                    return;
                }
            }

            string strTimePointInstall = timeNow.ToString("yyyyMMdd");
            // Today becomes the new last-run date before the install date is read, so later clock
            // rollbacks can be spotted.
            SetLastDateString(strTimePointInstall);

            string strInstallDate = GetInstallDateString();
            if (strInstallDate == "")
            {
                return;
            }
            int year = int.Parse(strInstallDate.Substring(0, 4));
            int month = int.Parse(strInstallDate.Substring(4, 2));
            int day = int.Parse(strInstallDate.Substring(6, 2));
            DateTime timeInstall = new DateTime(year, month, day);
            TimeSpan ss = timeNow - timeInstall;
            // An install date in the future also leaves the status Free.
            if (ss.TotalDays < 0)
            {
                return;
            }

            if (ss.TotalDays < TRIAL_PERIOD_DAYS)
            {
                PointConfig.Registration = RegStatus.OnTrial;
                // The install date is at midnight while now includes the time of day, so days are
                // fractional. For example, 10.5 days gives 19.5, which truncates to 19 remaining.
                RemainingTrialDays = (int)(TRIAL_PERIOD_DAYS - ss.TotalDays);
            }
            return;
        }

        private static bool CheckDalvoTroMp4Register()
        {
            string strHexKey = GetDalvoTroMp4Key();
            string strSn = GetDalvoTroMp4Sn();
            if ((strHexKey == "") || (strSn == ""))
            {
                return false;
            }

            // Convert.ToInt32 throws FormatException if the check value is not a decimal integer.
            // The machine-key fallback always is one.
            int nCheckNum = Convert.ToInt32(GetMp4CheckKey());
            // The decoded serial must have at least 16 hex digits, read as four 4-digit groups
            // weighted 1, 3, 5 and 7. For example, "0001000100010001" gives 16, and a check number
            // of 20 gives -4.
            int nCompNum = Convert.ToInt32(strSn.Substring(0, 4), 16) +
                Convert.ToInt32(strSn.Substring(4, 4), 16) * 3 +
                Convert.ToInt32(strSn.Substring(8, 4), 16) * 5 +
                Convert.ToInt32(strSn.Substring(12, 4), 16) * 7 - nCheckNum;
            if (nCompNum < 0)
            {
                // The sign is dropped, so in that example the stored key must be "4".
                nCompNum = -nCompNum;
            }
            if (nCompNum != Convert.ToInt32(strHexKey))
            {
                return false;
            }
            return true;
        }

        private static string GetDalvoTroIniValue(string strValue)
        {
            string strCommonApp = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string path = strCommonApp + "\\SymeRex\\PowerCam\\RegData.ini";
            if (!File.Exists(path))
            {
                return "";
            }

            return IniFile.Read("PowerCam", strValue, path);
        }


        public static string GetMachineKey()
        {
            // Uses whichever adapter the enumeration lists first, so the key depends on that
            // ordering.
            NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces().First();
            return EncMAC(card.GetPhysicalAddress().ToString());
        }

        private static string EncMAC(string strMac)
        {
            int i;
            int result = 0;
            for (i = 0; i <= strMac.Length - 1; i += 2)
            {
                int ss = (int.Parse(strMac.Substring(i, 2), System.Globalization.NumberStyles.HexNumber)); //1A ==> 26
                // Each byte is weighted by its index plus 13579, e.g. "0A0B" gives 10*13579 +
                // 11*13580 = 285170.
                result = (int)(result + ss * ((i / 2) + 13579));
            }

            // Rounds up to the next multiple of 1371, adding a full 1371 when the sum is already a
            // multiple. In the example, 285170 % 1371 = 2, giving 286539.
            return (result + 1371 - result % 1371).ToString();
        }

        internal static string GetDalvoTroMp4Key()
        {
            string result = "";
            // On OS version 6.0 or later the value comes from the shared INI file, and on earlier
            // versions from a machine-wide registry key.
            if (GetWinVersion() >= 60)
            {
                result = GetDalvoTroIniValue("p5key2");
            }
            else
            {
                result = GetRegKeyValue("p5key2", @"SOFTWARE\PowerCam", Registry.LocalMachine);
            }
            if (result == "")
            {
                return "";
            }
            return result;
        }

        internal static string GetDalvoTroMp4Sn()
        {
            string result = "";
            if (GetWinVersion() >= 60)
            {
                result = GetDalvoTroIniValue("p5key3");
            }
            else
            {
                result = GetRegKeyValue("p5key3", @"SOFTWARE\PowerCam", Registry.LocalMachine);
            }
            if (result == "")
            {
                return "";
            }
            // The serial is stored in the "&H" UTF-16 hex form and decoded before use.
            return HexToStrW(result);
        }

        internal static string GetMp4CheckKey()
        {
            string result = "";
            if (GetWinVersion() >= 60)
            {
                result = GetDalvoTroIniValue("mkey");
            }
            else
            {
                result = GetRegKeyValue("mkey", @"SOFTWARE\PowerCam", Registry.LocalMachine);
            }
            if (result == "")
            {
                // With no stored check number, the MAC-derived machine key stands in.
                return GetMachineKey();
            }
            return result;
        }

        internal static string GetDalvoTroInstallDate()
        {
            string result = "";
            if (GetWinVersion() >= 60)
            {
                result = GetDalvoTroIniValue("DateP5");
            }
            else
            {
                // Before version 6.0 the value name and key path differ from the INI entry name
                // used on later versions.
                result = GetRegKeyValue("p5", @"SOFTWARE\DateP5", Registry.LocalMachine);
            }
     
            if (result == "")
            {
                return "";
            }
            return HexToStrW(result);
        }

        internal static string GetDalvoTroKey()
        {
            string result = "";
            if (GetWinVersion() >= 60)
            {
                result = GetDalvoTroIniValue("p5key");
            }
            else
            {
                result = GetRegKeyValue("p5key", @"SOFTWARE\PowerCam", Registry.LocalMachine);
            }
            // Returned as stored, without hex decoding.
            return result;

        }
        public static int GetWinVersion()
        {
            // Major and minor versions combine as major*10+minor, e.g. 6.1 gives 61 and 10.0 gives
            // 100.
            int winVersion = Environment.OSVersion.Version.Major * 10 + Environment.OSVersion.Version.Minor;
            return winVersion;
        }
    }
}
