using System;
using System.IO;
using System.Xml;
using CryptorEngine;
using Xunit;

namespace SalonDB.Tests
{
    public class SettingsFileTests
    {
        [Fact]
        public void EachSettingsLineEncryptsToOneLineAndBack()
        {
            string[] lines =
            {
                "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>",
                "<ROOT>",
                "",
                "    <TopMessage2ndDisp>Nails &amp; Spa</TopMessage2ndDisp>",
                "    <BottomMessage2ndDisp>Salón Été, 네일</BottomMessage2ndDisp>",
                "</ROOT>"
            };

            foreach (string line in lines)
            {
                // As EncryptXmlFile and DecryptXmlFile call it, one line at a time with hashing.
                string encrypted = EnDeCryptor.Encrypt(line, true);
                Assert.NotEqual(line, encrypted);
                Assert.DoesNotContain("\n", encrypted);
                Assert.Equal(line, EnDeCryptor.Decrypt(encrypted, true));
            }
            Assert.ThrowsAny<Exception>(() => EnDeCryptor.Decrypt("<ROOT>", true));
        }

        [Fact]
        public void CreateXmlFileWritesAnEmptyRootOrFalse()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            FileManager fileManager = new FileManager();

            Assert.True(fileManager.CreateXmlFile(path));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            File.Delete(path);
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?><ROOT />", xmlDoc.OuterXml);

            Assert.False(fileManager.CreateXmlFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "config.xml")));
        }

        [Fact]
        public void SettingsTextIsWrittenAsTextNotMarkup()
        {
            // As WriteXmlFile writes a receipt header, read back with InnerText as the readers do.
            XmlNode node = new FileManager().CreateNode(new XmlDocument(), FileManager.emReceiptHeaderMessage, "Nails & Spa <VIP>");
            Assert.Equal("Nails & Spa <VIP>", node.InnerText);
        }
    }
}
