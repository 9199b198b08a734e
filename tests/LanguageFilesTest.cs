using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace hpprobar3.Tests
{
    // Reads the built program's assembly as data: WPF does not run here, so no WPF type is touched.
    public class LanguageFilesTest
    {
        static readonly string ProgramPath = typeof(LanguageFilesTest).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ProgramPath").Value;

        // Reads the file that Window1.findBiosText and findUpdateText pick: the first manifest name
        // whose second dot-part holds the kind and whose third holds the code.
        static string[] ReadLines(Assembly program, string kind, string code)
        {
            string name = program.GetManifestResourceNames()
                .First(n => n.Split('.')[2].Contains(code) && n.Split('.')[1].Contains(kind));
            Assert.Equal($"hpprobar3.{kind}.{code}.txt", name);
            using (var reader = new StreamReader(program.GetManifestResourceStream(name), Encoding.Unicode))
            {
                string[] lines = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.All(lines, line => Assert.False(string.IsNullOrWhiteSpace(line)));
                return lines;
            }
        }

        [Fact]
        public void EveryLanguageHasItsBiosAndUpdateTextInTheProgram()
        {
            Assembly program = Assembly.LoadFrom(ProgramPath);

            // The lookup splits every manifest name and reads its third part, so a shorter name
            // would make it throw for every language.
            Assert.All(program.GetManifestResourceNames(), n => Assert.True(n.Split('.').Length >= 3, n));

            foreach (string code in new[] { "EN", "ZH-CN", "ZH-TW", "PT-BR", "PT-PT" })
            {
                Assert.Equal(2, ReadLines(program, "bios", code).Length);
                Assert.Single(ReadLines(program, "update", code));
                // A file MSBuild took for a culture's would sit in a satellite folder beside the program.
                Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(ProgramPath), code)));
            }
        }
    }
}
