/*
 * Keeps application settings as strings in one INI file under the Program Files folder, read and
 * written through the Win32 private profile functions. Initialization creates the file if it is
 * missing and then calls SetDefaultValue. SetDefaultValue reads each known key with GetIniValue
 * and writes a default with SetIniValue only when the read comes back empty. Every read and write
 * goes through iniPath, so changing that one field moves all settings.
 */
namespace Main.Initialization
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.IO;
    using System.IO.Ports;
    using System.Text;

    public static class InitIni
    {
        /// <summary>
        /// Built once when the class loads, under the Program Files folder. Initialization's
        /// File.Create needs the containing folder to exist already, and every read and write below
        /// uses this path.
        /// </summary>
        public static string iniPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\eSpresso\" + "\\config.ini";

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Returns the stored value, or an empty string when the section or key is missing, because
        /// an empty default is passed in. The 255-character buffer caps the result: a longer value
        /// comes back cut to 254 characters plus the terminator the API writes.
        /// </summary>
        public static string GetIniValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            int retval = InitIni.GetPrivateProfileString(Section, Key, "", temp, 255, iniPath);

            return temp.ToString();
        }

        /// <summary>
        /// Writes or replaces the key, creating the section and key in the file when they are
        /// absent.
        /// </summary>
        public static void SetIniValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, iniPath);
        }

        /// <summary>
        /// Creates an empty file when none exists, then fills in missing keys. The stream is closed
        /// at once so the profile API can open the file afterwards.
        /// </summary>
        public static void Initialization()
        {
            //if it does not exist, create a new file
            if (!File.Exists(iniPath))
            {
                FileStream fs = File.Create(iniPath);
                fs.Close();
            }

            SetDefaultValue();
        }

        /// <summary>
        /// Writes each default only when the read returns an empty string, so existing values are
        /// kept and a second call changes nothing. A key that is present but has an empty value
        /// counts as missing and is overwritten.
        /// </summary>
        public static void SetDefaultValue()
        {
            if (InitIni.GetIniValue("VERSION_INFO", "WEBSITE") == "")
            {
                InitIni.SetIniValue("VERSION_INFO", "WEBSITE", "http://www.vendor.example");
            }

            if (InitIni.GetIniValue("ECR_INFO", "STORE_ID") == "")
            {
                InitIni.SetIniValue("ECR_INFO", "STORE_ID", "0");
            }

            if (InitIni.GetIniValue("ECR_INFO", "REG_ID") == "")
            {
                InitIni.SetIniValue("ECR_INFO", "REG_ID", "0");
            }
            
            //=================================================
            if (InitIni.GetIniValue("FORM", "LANGUAGE") == "")
            {
                InitIni.SetIniValue("FORM", "LANGUAGE", "ENGLISH");
            }

            // Background and font colors are stored as separate red, green and blue strings, each
            // in the 0 to 255 range.
            if (InitIni.GetIniValue("FORM", "BACKCOLOR_R") == "")
            {
                InitIni.SetIniValue("FORM", "BACKCOLOR_R", "235");
            }

            if (InitIni.GetIniValue("FORM", "BACKCOLOR_G") == "")
            {
                InitIni.SetIniValue("FORM", "BACKCOLOR_G", "235");
            }

            if (InitIni.GetIniValue("FORM", "BACKCOLOR_B") == "")
            {
                InitIni.SetIniValue("FORM", "BACKCOLOR_B", "235");
            }

            if (InitIni.GetIniValue("FORM", "FONTCOLOR_R") == "")
            {
                InitIni.SetIniValue("FORM", "FONTCOLOR_R", "0");
            }

            if (InitIni.GetIniValue("FORM", "FONTCOLOR_G") == "")
            {
                InitIni.SetIniValue("FORM", "FONTCOLOR_G", "0");
            }

            if (InitIni.GetIniValue("FORM", "FONTCOLOR_B") == "")
            {
                InitIni.SetIniValue("FORM", "FONTCOLOR_B", "0");
            }

            if (InitIni.GetIniValue("FORM", "FONTNAME") == "")
            {
                InitIni.SetIniValue("FORM", "FONTNAME", "Calibri");
            }

            if (InitIni.GetIniValue("FORM", "FONTSIZE") == "")
            {
                InitIni.SetIniValue("FORM", "FONTSIZE", "9");
            }

            if (InitIni.GetIniValue("FORM", "FULLSCREEN") == "")
            {
                InitIni.SetIniValue("FORM", "FULLSCREEN", "False");
            }

            if (InitIni.GetIniValue("FORM", "SIDEBAR") == "")
            {
                InitIni.SetIniValue("FORM", "SIDEBAR", "True");
            }

            if (InitIni.GetIniValue("FORM", "WIDTH") == "")
            {
                InitIni.SetIniValue("FORM", "WIDTH", "1000");
            }

            if (InitIni.GetIniValue("FORM", "HEIGHT") == "")
            {
                InitIni.SetIniValue("FORM", "HEIGHT", "600");
            }

            if (InitIni.GetIniValue("FORM", "POSITIONX") == "")
            {
                InitIni.SetIniValue("FORM", "POSITIONX", "0");
            }

            if (InitIni.GetIniValue("FORM", "POSITIONY") == "")
            {
                InitIni.SetIniValue("FORM", "POSITIONY", "0");
            }

            if (InitIni.GetIniValue("FORM", "VIEWSTYLE") == "")
            {
                InitIni.SetIniValue("FORM", "VIEWSTYLE", "SUNKEN HORIZONTAL");
            }

            // The default here is itself empty, so the key is written with no value and written
            // again on every run; readers get an empty string.
            if (InitIni.GetIniValue("DATABASE", "BACKUP_PATH") == "")
            {
                InitIni.SetIniValue("DATABASE", "BACKUP_PATH", "");
            }

            if (InitIni.GetIniValue("DATABASE", "AUTO_BACKUP_OPTION") == "")
            {
                InitIni.SetIniValue("DATABASE", "AUTO_BACKUP_OPTION", "0");
            }
        }

    }
}
