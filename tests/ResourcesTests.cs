using System.Collections.Generic;
using System.Linq;
using System.Resources;
using iEdge4._0;
using iEdge4.config;
using Newtonsoft.Json;
using Xunit;

namespace iEdge4.Tests
{
    /// <summary>
    /// The JSON texts of Properties/Resources.resx, read the way getJsonByResourceName reads them.
    /// </summary>
    public class ResourcesTests
    {
        private static readonly ResourceManager Rm = new ResourceManager(Global.Resource, typeof(LanguageShow).Assembly);

        /// <summary>getDriversHash adds these with Hashtable.Add after the sensor drivers.</summary>
        private static readonly string[] FixedDrivers =
        {
            "drv4000_lora.bin", "drv4180_bc28.bin", "drv4181_esp.bin", "drv4182_n58.bin", "drv4183_a780.bin",
            "drv4184_n306.bin", "drv4185_bg95.bin", "drv4186_mn316.bin", "drv42ff_cnsl.bin", "main.bin", "pos.bin"
        };

        [Fact]
        public void Languages_FillEveryText_WithTheCaptionsTheCodeCompares()
        {
            foreach (bool chinese in new[] { true, false })
            {
                string name = chinese ? Global.Json_Chinese : Global.Json_English;
                LanguageShow show = JsonConvert.DeserializeObject<LanguageShow>(Rm.GetString(name));

                foreach (var p in typeof(LanguageShow).GetProperties())
                {
                    Assert.False(string.IsNullOrEmpty((string)p.GetValue(show)), name + "." + p.Name);
                }
                // btnOpen_Click opens on these captions, _openSerial/_closeSerial set them.
                Assert.Equal(chinese ? Constant.NAME_OPEN_SERIAL : "Open", show.btnOpen);
                Assert.Equal(chinese ? Constant.NAME_CLOSE_SERIAL : "Close", show.btnClose);
                // SendButtonUpdater compares the send button's caption with these.
                Assert.Equal(chinese ? Global.btnStartSend_cn : Global.btnStartSend_en, show.btnSentFile);
                Assert.Contains("x1", string.Format(show.Msg_Content_BachSet_Cycle, "x1"));
                Assert.Contains("x2", string.Format(show.Msg_Driver_Not_Exit_Error, "x2"));
            }
        }

        [Fact]
        public void SensorList_HoldsTheNullEntry_ShownSensors_AndNoDriverAddedTwice()
        {
            var list = JsonConvert.DeserializeObject<List<SensorType>>(Rm.GetString(Global.Json_SensorList));

            // Folder "0" is the closed slot; btnClearCfgCommon selects "NULL", btnSetCycle skips Type "0x0".
            SensorType none = list[0];
            Assert.Equal(new[] { "0", "NULL", "NULL" }, new[] { none.ID, none.CnName, none.EnName });
            Sensor nullSensor = Assert.Single(none.Child);
            Assert.Equal(new[] { "0x0", "0x0", "NULL" }, new[] { nullSensor.ID, nullSensor.Type, nullSensor.Name });
            Assert.True(nullSensor.Show);

            Assert.Equal(list.Count, list.Select(t => t.ID).Distinct().Count());
            // Outside folder "11" only shown sensors are listed; folder "11" lists hidden ones too.
            Assert.All(list.Where(t => t.ID != "11"), t => Assert.Contains(t.Child, s => s.Show));
            Assert.Contains(list.Single(t => t.ID == "11").Child, s => !s.Show);

            var sensors = list.Skip(1).SelectMany(t => t.Child).ToList();
            Assert.True(sensors.Count > 1);
            Assert.All(sensors, s => Assert.False(string.IsNullOrEmpty(s.Type) || s.Type == "0x0", s.ID));
            Assert.Equal(sensors.Count, sensors.Select(s => s.ID).Distinct().Count());
            // A sensor driver named like a fixed one makes getDriversHash's Hashtable.Add throw.
            Assert.All(sensors, s => Assert.DoesNotContain(s.DriverName.Trim(), FixedDrivers));
        }

        [Fact]
        public void ReportList_HoldsLoRaCN470_AndATypeForEachPanelGroup()
        {
            var list = JsonConvert.DeserializeObject<List<ReportType>>(Rm.GetString(Global.Json_ReportList));

            // getReportTypeByDes / getReportDescByReportType fill Hashtables with Add by Name and by ID.
            Assert.Equal(list.Count, list.Select(r => r.Name).Distinct().Count());
            Assert.Equal(list.Count, list.Select(r => r.ID).Distinct().Count());
            Assert.Equal("0x4000", list.Single(r => r.Name == "LoRa_CN470").ID);

            // The groups of comboCommunication_SelectionChanged.
            string[][] groups =
            {
                new[] { "0x4180", "0x4182", "0x4183", "0x4184", "0x4185", "0x4186" },
                new[] { "0x4181" },
                new[] { "0x4380", "0x4382", "0x4383", "0x4384", "0x4385", "0x4386", "0x4284" },
                new[] { "0x4381" },
            };
            Assert.All(groups, g => Assert.Contains(list, r => g.Contains(r.ID)));
            Assert.All(list.Where(r => !r.ID.StartsWith("0x40")), r => Assert.NotNull(r.DefaultCfg));

            // Only the drivers of getDriversHash are downloaded.
            Assert.All(list, r => Assert.Contains(r.DriverName, FixedDrivers));
            Assert.All(list, r => Assert.True(r.SleepTime > 0, r.Name));
        }
    }
}
