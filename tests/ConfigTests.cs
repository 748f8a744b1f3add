/*
 * Tests that the process-wide ConfigManager saves settings to config.json in a temporary app data
 * folder and reads them back on Load, that it calls only the matching skin or language callbacks,
 * and that the LogEnable setting decides whether LogUtil writes to log.txt. The class is in the
 * Shared collection, so it never runs alongside other tests that use the same singleton and
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuadeRex.Config;
using QuadeRex.Utils;
using Xunit;

namespace QuadeRex.Tests
{
    // Settings persist, listeners are told, and the log file follows the log flag.
    [Collection("Shared")]
    public class ConfigTests
    {
        /// <summary>
        /// Taken from ConfigManager.Instance, so state left by one test can reach the next one; the
        /// constructor reloads from the file before each test.
        /// </summary>
        private readonly ConfigManager config = ConfigManager.Instance;

        public ConfigTests()
        {
            // Points the app data folder at a per-process temp folder before Load reads
            // config.json.
            TestAppData.Use();
            config.Load();
        }

        [Fact]
        public void EverySettingSurvivesAReload()
        {
            // Flipping the current value keeps this assertion meaningful whatever an earlier test
            // left behind.
            bool autoUpdate = !config.IsAutoUpdateEnable();
            config.SetSkinType(ConfigManager.SKIN_TYPE_DARK);
            config.SetLanguageType(ConfigManager.LANGUAGE_TYPE_FRA);
            config.SetAutoUpdateEnable(autoUpdate);
            config.SetRestartEnable(true);

            // The asserts after this reload check what the setters wrote to the file, not only
            // what they kept in memory.
            config.Load();

            Assert.True(config.IsSkinDarkType());
            Assert.False(config.IsSkinLightType());
            Assert.Equal(ConfigManager.LANGUAGE_TYPE_FRA, config.GetLanguageType());
            Assert.Equal(autoUpdate, config.IsAutoUpdateEnable());
            // RestartEnable is checked in the saved JSON text, which must hold this key with one
            // space after the colon.
            Assert.Contains("\"RestartEnable\": true", File.ReadAllText(Path.Combine(FileUtils.GetAppDataDirectory(), "config.json")));
        }

        [Fact]
        public void SkinAndLanguageChangesTellOnlyTheirListeners()
        {
            List<string> told = new List<string>();
            config.AddConfigSkinTypeChangedCallback(skin => told.Add("skin " + skin));
            config.AddConfigLanguageTypeChangedCallback(language => told.Add("language " + language));

            config.SetSkinType(ConfigManager.SKIN_TYPE_LIGHT);
            config.SetLanguageType(ConfigManager.LANGUAGE_TYPE_MAN);
            config.SetAutoUpdateEnable(true);

            // The expected strings show SKIN_TYPE_LIGHT as 0 and LANGUAGE_TYPE_MAN as 3.
            // SetAutoUpdateEnable must add no entry.
            Assert.Equal(new[] { "skin 0", "language 3" }, told);
        }

        [Fact]
        public void LogLineReachesTheFileOnlyWhenLoggingIsOn()
        {
            string directory = FileUtils.GetAppDataDirectory();
            Directory.CreateDirectory(directory);
            string configPath = Path.Combine(directory, "config.json");
            string logPath = Path.Combine(directory, "log.txt");
            List<string> shown = new List<string>();
            // The callback receives each formatted line whether or not the file is written, so the
            // test can see the second line that the file must lack.
            LogUtil.SetCallback(shown.Add);

            // The log flag is switched by writing a one-key JSON file and reloading, so Load must
            // accept a file that holds only this key.
            File.WriteAllText(configPath, "{\"LogEnable\": true}");
            config.Load();
            LogUtil.Info("ConfigTests", "logging on");

            File.WriteAllText(configPath, "{\"LogEnable\": false}");
            config.Load();
            LogUtil.Info("ConfigTests", "logging off");
            // Cleared so the shared LogUtil stops adding to this test's list once the test ends.
            LogUtil.SetCallback(null);

            string log = File.ReadAllText(logPath);
            // A written line has the form "tag: message" and ends with the platform newline.
            Assert.Contains("ConfigTests: logging on" + Environment.NewLine, log);
            Assert.DoesNotContain("logging off", log);
            Assert.Contains(shown, line => line.EndsWith("logging off" + Environment.NewLine));
        }
    }
}
