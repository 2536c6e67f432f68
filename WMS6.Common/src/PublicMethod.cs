using System;
using System.Collections.Generic;

namespace WMS6.Common
{
    /// <summary>
    /// Messages for the user: an alert stops the call with an exception whose message is the
    /// message code followed by its parameters.
    /// </summary>
    public class PublicMethod
    {
        private static readonly PublicMethod instance = new PublicMethod();

        private PublicMethod() { }

        public static PublicMethod GetInstance()
        {
            return instance;
        }

        public void ShowAlertMessage(string code)
        {
            ShowAlertMessage(code, null, null);
        }

        public void ShowAlertMessage(string code, string language)
        {
            ShowAlertMessage(code, language, null);
        }

        public void ShowAlertMessage(string code, string language, List<string> parameters)
        {
            string message = code;
            if (parameters != null && parameters.Count > 0)
            {
                message += ": " + string.Join(", ", parameters);
            }
            throw new Exception(message);
        }

        /// <summary>
        /// The text of a message code; the code stands for its text.
        /// </summary>
        public string GetGlobalMsgResource(string code, string language)
        {
            return code;
        }

        /// <summary>
        /// The description of an operation log entry: its name followed by the acting user ({0}) and
        /// the record key ({1}), as OperationLogBLL formats it.
        /// </summary>
        public string GetGlobalOperationLogResource(string name)
        {
            return name + ": {0}, {1}";
        }

        /// <summary>
        /// RF messages hold their simplified Chinese, traditional Chinese and English texts
        /// separated by ';': returns the one for the language.
        /// </summary>
        public string RF_ShowAlertMessage(string message, string language)
        {
            string[] texts = message.Split(';');
            if (texts.Length < 3)
            {
                return message.Trim();
            }
            if (string.Equals(language, "zh-CN", StringComparison.OrdinalIgnoreCase))
            {
                return texts[0].Trim();
            }
            if (string.Equals(language, "zh-TW", StringComparison.OrdinalIgnoreCase))
            {
                return texts[1].Trim();
            }
            return texts[2].Trim();
        }
    }
}
