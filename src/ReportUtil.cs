/*
 * Packs the settings for a report request (server URL, credentials, user id, report name and path,
 * and named parameters) into one encrypted string, and unpacks it again. SetDefaultProperties
 * stores process-wide defaults, and CreateDefaultInstance copies them into a new object along with
 * the current web user's name. GetURL then adds the report's name, path and parameters, and
 * Encrypt writes every field as one text line and hands the text to Encryptor. Decrypt reads the
 * lines back in the same order, so the two methods must change together.
 */
using System.Web;
using BMS.Utils;
using System.Collections.Generic;
using BMS.Facade.Data;
using System.Text;
using System.IO;

namespace BMS.Facade
{
    public class ReportUtil
    {
        // Default values to be set in SetDefaultProperties
        private static string _defaultServerUrl;
      
        private static string _defaultDomain;
      
        private static string _defaultPassword;
   
        private static string _defaultUserName;


        #region Encryption Methods

        /// <summary>
        /// Writes seven fields in a fixed order, then each parameter as a key line followed by a
        /// value line, and Decrypt relies on exactly this order. A null field becomes an empty
        /// line, so it comes back as an empty string.
        /// </summary>
        public static string Encrypt(ReportUtil value)
        {
            StringBuilder data = new StringBuilder();
            data.AppendLine(value.Domain);
            data.AppendLine(value.Password);
            data.AppendLine(value.ReportName);
            data.AppendLine(value.ReportPath);
            data.AppendLine(value.ReportServerUrl);
            data.AppendLine(value.UserId);
            data.AppendLine(value.UserName);
            foreach (string key in value.Parameters.Keys)
            {
                data.AppendLine(key);
                data.AppendLine(value.Parameters[key]);
            }
            return Encryptor.Encrypt(data.ToString());
        }

        public static ReportUtil Decrypt(string encryptedValue)
        {
            string value = Encryptor.Decrypt(encryptedValue);
            using (StringReader reader = new StringReader(value))
            {
                ReportUtil returnValue = new ReportUtil();
                returnValue.Domain = reader.ReadLine();
                returnValue.Password = reader.ReadLine();
                returnValue.ReportName = reader.ReadLine();
                returnValue.ReportPath = reader.ReadLine();
                returnValue.ReportServerUrl = reader.ReadLine();
                returnValue.UserId = reader.ReadLine();
                returnValue.UserName = reader.ReadLine();
                returnValue._parameters = new Dictionary<string, string>();
                string key = null;
                string parameterValue = null;
                // Reads key and value line pairs until ReadLine returns null at the end of the
                // text. For parameter {"A":"1"}, the lines after UserName are "A" then "1", and
                // the next read ends the loop.
                do
                {
                    key = reader.ReadLine();
                    if (key == null)
                    {
                        break;
                    }
                    parameterValue = reader.ReadLine();
                    returnValue.Parameters[key] = parameterValue;
                }
                while (key != null);

                return returnValue;
            }
        }

        #endregion

        #region Instance variables

        private string _reportServerUrl = string.Empty;

        private string _reportPath = string.Empty;
        private string _reportName = string.Empty;
        private string _userName = string.Empty;
        private string _domain = string.Empty;
        private string _password = string.Empty;
        private string _userId = string.Empty;
        private Dictionary<string, string> _parameters = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Has no setter, so callers add or change entries on the returned dictionary, which
        /// Encrypt reads directly.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get { return _parameters; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        public string ReportPath
        {
            get { return _reportPath; }
            set { _reportPath = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Gets or sets the URL of the SQL Reporting Server used to server reports.
        /// </summary>
        /// <value>The report server URL.</value>
        public string ReportServerUrl
        {
            get { return _reportServerUrl; }
            set { _reportServerUrl = value; }
        }


        #region Configuration Methods
        /// <summary>
        /// Must be called before CreateDefaultInstance or GetURL, or new instances get null
        /// credentials and a null server URL.
        /// </summary>
        public static void SetDefaultProperties(string serverUrl, 
          string domain, string password, string userName)
        {
            _defaultDomain = domain;
            _defaultPassword = password;
            _defaultServerUrl = serverUrl;
            _defaultUserName = userName;
        }
        #endregion

        #region Public and Private Methods
        public static ReportUtil CreateDefaultInstance()
        {
            ReportUtil returnValue = new ReportUtil();
            returnValue.Domain = _defaultDomain;
            returnValue.Password = _defaultPassword;
            returnValue.ReportServerUrl = _defaultServerUrl;
            returnValue.UserName = _defaultUserName;
            // Needs an HTTP request in progress, since HttpContext.Current is null outside one.
            returnValue.UserId = HttpContext.Current.User.Identity.Name;
            return returnValue;
        }

        public static string GetURL(ReportInfo reportInfo)
        {
            ReportUtil target = CreateDefaultInstance();
            target.ReportName = reportInfo.Name;
            target.ReportPath = reportInfo.Path;
            target.Parameters.Clear();
            // With no parameters, the encrypted text ends after the UserName line.
            if (reportInfo.Parameters!= null)
            {
                foreach (var item in reportInfo.Parameters)
                {
                    target.Parameters.Add(item.Key, item.Value);
                }
            }
            // Returns the encrypted text, not a plain address, and Decrypt restores it to a
            // ReportUtil.
            return Encrypt(target);
        }

        #endregion
    }
}
