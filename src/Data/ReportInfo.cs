using System.Collections.Generic;

namespace BMS.Facade.Data
{
    /// <summary>
    /// Names one report and the parameters it is run with; ReportUtil.GetURL packs these into the
    /// report's token. Parameters stay null until a caller sets them.
    /// </summary>
    public class ReportInfo
    {
        private string name;
        private string path;
        private Dictionary<string, string> parameters;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        public Dictionary<string, string> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }
}
