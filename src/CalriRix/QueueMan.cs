/*
 * Keeps a list of runs in an in-memory XML document whose root element is evdalin, with one item
 * element per run. Runs come in through AddRun, or through FromString, which parses a text listing
 * and drops any earlier runs. Load instead replaces the whole document from a file. ToString
 * writes each evdalin item back as one text line in the form FromString parses, and Save writes
 * the XML. initXml must run before AddRun, because AddRun appends under root.
 */
using System;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;

namespace CalriRix
{
    public class QueueMan
    {
        private XmlDocument xml;
        private XmlNode root;

        public QueueMan()
        {
            this.initXml();
        }

        public void AddRun(string _res, string _map, string _special, int _runs, int _hora, string _modo, string _fsaa, string _api)
        {
            // Each run becomes one item under the evdalin root, with every field stored as a value
            // attribute on its own child element; ToString reads them back by these names.
            XmlNode item = this.root.AppendChild(this.xml.CreateElement("item"));
            item.AppendChild(this.xml.CreateElement("resolution")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _res;
            item.AppendChild(this.xml.CreateElement("fsaa")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _fsaa;
            item.AppendChild(this.xml.CreateElement("api")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _api;
            item.AppendChild(this.xml.CreateElement("mode")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _modo;
            item.AppendChild(this.xml.CreateElement("map")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _map;
            item.AppendChild(this.xml.CreateElement("special")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _special;
            item.AppendChild(this.xml.CreateElement("runs")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _runs.ToString();
            item.AppendChild(this.xml.CreateElement("hour")).Attributes.Append(this.xml.CreateAttribute("value")).Value = _hora.ToString();
            
        }

        public void Save(string filename)
        {
            this.xml.Save(filename);
        }

        public void Load(string filename)
        {
            // With no resolver, Load does not fetch external resources such as DTDs that the file
            // references.
            this.xml.XmlResolver = null;
            this.xml.Load(filename);
            // root now points at whatever the file's top element is, but ToString only prints
            // items under an element named evdalin.
            this.root = this.xml.DocumentElement;
        }

        public void FromString(string s)
        {
            this.initXml();
            // Example line: 1280 x 1024 AA 4xQ 2X @ alpha beta/dx9/HIGH/0 gives w 1280, h 1024, aa
            // 4xQ, runs 2, map alpha beta, api dx9, mode HIGH and hora 0. Text that does not match
            // is skipped without error.
            Regex rx = new Regex(@"(?<w>[0-9]+)\sx\s(?<h>[0-9]+)\sAA\s(?<aa>[0-9]+xQ?)\s(?<runs>[0-9]+)X\s@\s(?<map>[a-z ]+)/(?<api>[a-zA-Z0-9]+)/(?<mode>[A-Z]+)/(?<hora>[0-9]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            MatchCollection matches = rx.Matches(s);

            foreach (Match mt in matches)
            {
                string m = mt.Groups["map"].Value;
                string aa = mt.Groups["aa"].Value;
                string w = mt.Groups["w"].Value;
                string h = mt.Groups["h"].Value;
                string r = mt.Groups["runs"].Value;
                string api = mt.Groups["api"].Value;
                string mode = mt.Groups["mode"].Value;
                string special = "";

                string hora = mt.Groups["hora"].Value;

                // The map text is split at its first space, so in the example above m becomes
                // alpha and special becomes beta. Because hora there parses to zero, it is
                // replaced by 8. A map with no space keeps its hour as given.
                if (m.IndexOf(" ") != -1)
                {
                    special = m.Substring(m.IndexOf(" ") + 1);
                    m = m.Substring(0, m.IndexOf(" "));
                    if (Utils.CInt(hora) == 0)
                    {
                        hora = "8";
                    }
                }

                // AA is stored as written, with its x and any Q suffix, and the resolution is
                // rebuilt with single spaces, so a later ToString writes it back in the same form.
                this.AddRun(string.Format("{0} x {1}", w, h), m, special, Utils.CInt(r), Utils.CInt(hora), mode, aa, api);

            }
        }
        public override string ToString()
        {
            System.Text.StringBuilder sb = new StringBuilder();
            foreach (XmlNode node in this.xml.SelectNodes("//evdalin/item"))
            {

                // Each item must hold all eight child elements, since a missing one makes
                // SelectSingleNode return null and the attribute access throw.
                string res = node.SelectSingleNode("resolution").Attributes["value"].Value;
                string fsaa = node.SelectSingleNode("fsaa").Attributes["value"].Value;
                string api = node.SelectSingleNode("api").Attributes["value"].Value;
                string mode = node.SelectSingleNode("mode").Attributes["value"].Value;
                string map = node.SelectSingleNode("map").Attributes["value"].Value;
                string special = node.SelectSingleNode("special").Attributes["value"].Value;
                int runs = Utils.CInt(node.SelectSingleNode("runs").Attributes["value"].Value);
                int hour = Utils.CInt(node.SelectSingleNode("hour").Attributes["value"].Value);


                // A non-empty special is joined back to the map with one space, so the parsed
                // example prints as 1280 x 1024 AA 4xQ 2X @ alpha beta/dx9/HIGH/8.
                sb.AppendFormat("{0} AA {1} {2}X @ {3}/{4}/{5}/{6}\r\n", res, fsaa, runs, special != "" ? string.Format("{0} {1}", map, special) : map, api, mode, hour);

            }
            return sb.ToString();
        }
        private void initXml()
        {
            this.xml = new XmlDocument();
            this.xml.AppendChild(this.xml.CreateXmlDeclaration("1.0", "utf-8", "yes"));

            this.root = this.xml.AppendChild(this.xml.CreateElement("evdalin"));
        }
    }
}
