/*
 * Looks up interface strings for one language in the lang.xml file in a given folder. The
 * constructor falls back to en-us when lang.xml has no lang element for the requested id. The
 * indexer then returns the value attribute of the matching str element.
 */
using System;
using System.Xml;

namespace CalriRix
{
    public class Translator
    {
        private XmlDocument xml;
        private string languageID;

        public string LanguageID
        {
            get { return this.languageID; }
        }

        public Translator(string path, string _languageID)
        {
            this.xml = new XmlDocument();
            this.xml.XmlResolver = null;
            // A trailing backslash on path is trimmed, so the separator is not doubled and a
            // share's leading double backslash stays.
            this.xml.Load(string.Format("{0}\\lang.xml", path.TrimEnd('\\')));

            if (this.xml.SelectSingleNode(string.Format("//interface/lang[@id='{0}']", _languageID)) == null)
            {
                _languageID = "en-us";
            }
            
            this.languageID = _languageID;
        }

        public string this[string str]
        {
            get
            {
                XmlNode node = this.xml.SelectSingleNode(string.Format("//interface/lang[@id='{0}']/str[@id='{1}']", this.languageID, str));
                if (node == null)
                {
                    // A missing string comes back as its key in brackets, so ok becomes [ok].
                    return string.Format("[{0}]", str);
                }
                return node.Attributes["value"].Value;
            }
        }
    }
}
