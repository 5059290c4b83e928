using System;
using System.Collections.Generic;
using System.Xml;

namespace RENRIREN_NAV_Simulator
{
    /// <summary>
    /// The program's texts in German, English, Spanish and French (language 0 to 3), read from a
    /// file of &lt;text id="ID1" de="..." en="..." es="..." fr="..."/&gt; entries. The texts are
    /// only read after loading, so the CAN receive thread may ask for them too.
    /// </summary>
    public class SpracheXml
    {
        private static readonly string[] Sprachen = { "de", "en", "es", "fr" };
        private readonly Dictionary<string, string[]> Texte = new Dictionary<string, string[]>();
        private volatile int Sprache;

        /// <summary>
        /// True once texts were loaded. A missing or faulty file leaves it false.
        /// </summary>
        public bool Ready { get; private set; }

        public SpracheXml(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlElement text in doc.SelectNodes("/texte/text"))
                {
                    string[] t = new string[Sprachen.Length];
                    for (int i = 0; i < Sprachen.Length; i++)
                    {
                        t[i] = text.GetAttribute(Sprachen[i]);
                    }
                    Texte[text.GetAttribute("id")] = t;
                }
                Ready = Texte.Count > 0;
            }
            catch (Exception)
            {
                Texte.Clear();
            }
        }

        public void SetLanguage(int nr)
        {
            if ((0 <= nr) && (nr < Sprachen.Length))
            {
                Sprache = nr;
            }
        }

        public int GetLanguage()
        {
            return Sprache;
        }

        /// <summary>
        /// The text of id in the current language, "" for an unknown id.
        /// </summary>
        public string GetTextFrom(string id)
        {
            string[] t;
            if ((id != null) && Texte.TryGetValue(id, out t))
            {
                return t[Sprache];
            }
            return "";
        }
    }
}
