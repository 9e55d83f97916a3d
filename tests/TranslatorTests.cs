using System;
using Xunit;

namespace CalriRix.Tests
{
    // Reads the lang.xml that the build copies beside CalriRix.dll.
    public class TranslatorTests
    {
        [Fact]
        public void TranslatesIntoTheLanguageAsked()
        {
            Translator t = new Translator(AppDomain.CurrentDomain.BaseDirectory, "pt-br");
            Assert.Equal("pt-br", t.LanguageID);
            Assert.Equal("Modos de vídeo", t["modes"]);

            // The same folder reached as a share keeps the leading double backslash.
            string share = @"\\localhost" + AppDomain.CurrentDomain.BaseDirectory.Replace('/', '\\');
            Assert.Equal("Modos de vídeo", new Translator(share, "pt-br")["modes"]);
        }

        [Fact]
        public void FallsBackToEnglishAndBracketsMissingKeys()
        {
            Translator t = new Translator(AppDomain.CurrentDomain.BaseDirectory, "xx-yy");
            Assert.Equal("en-us", t.LanguageID);
            Assert.Equal("Display modes", t["modes"]);
            Assert.Equal("[no-such-key]", t["no-such-key"]);
        }
    }
}
