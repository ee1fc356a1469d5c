/*
 * Each test gets a fresh temporary directory, writes a project and a six-message data file into
 * it, and drives a real DashboardForm through LoadProject and its private handlers, which are
 * called by reflection. It then reads the grid cells, column names and the count label back as
 * text. The last two tests use ConfigParser, Data and Common on their own. The final test also
 * reads an example project.am1 from the working directory. xUnit builds a new instance for each
 * test, so each test's constructor and Dispose create and remove only that test's directory.
 */
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using MarkersDashboard;
using Xunit;

namespace MarkersDashboard.Tests
{
    /// <summary>
    /// Each test writes a project and a data file in the listener's format, then drives the real
    /// DashboardForm and its Plotter the way the form's own events do.
    /// </summary>
    public class DashboardTests : IDisposable
    {
        /// <summary>
        /// A new Guid for each instance, so tests never read or overwrite another test's files.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        // Cam1 (S1) has a red and an "empty" event in one area and logic, Cam2 (S2) a blue one.
        // The messages at 4000 (unknown serial) and 5000 (another area) match no event, and the
        // one at 6000 has its timestamp as a string.
        static readonly string[] s_messages =
        {
            Message("1000", "S1", "Area1", "L1", "red"),
            Message("2000", "S2", "Area1", "L2", "blue"),
            Message("3000", "S1", "Area1", "L1", "empty"),
            Message("4000", "S9", "Area1", "L1", "red"),
            Message("5000", "S1", "Area2", "L1", "red"),
            Message("\"6000\"", "S1", "Area1", "L1", "red")
        };

        public DashboardTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        //--------------------------
        static string Message(string i_timestamp, string i_serial, string i_area, string i_logic, string i_payload)
        {
            // The timestamp is pasted in without quotes, so "1000" becomes a JSON number and
            // "\"6000\"" a JSON string.
            return "{\"timestamp\":" + i_timestamp + ",\"message\":{\"source\":{\"serial\":\"" + i_serial + "\",\"area\":\"" + i_area +
                "\",\"logic\":\"" + i_logic + "\"},\"data\":{\"payload\":\"" + i_payload + "\"}}}";
        }

        string WriteProject(string i_dashboardSettings)
        {
            string l_dataFile = Path.Combine(m_dir, "data.json");
            // One message per line with the closing bracket on its own line; the auto-refresh test
            // depends on this layout when it cuts at the last '}'.
            File.WriteAllText(l_dataFile, "[" + Environment.NewLine + string.Join("," + Environment.NewLine, s_messages) + Environment.NewLine + "]");
            string l_project = Path.Combine(m_dir, "project.am1");
            // Event lines are name|camera|area|logic|payload|R,G,B, and each colour has exactly
            // one full channel so Rows can tell them apart. The settings string is written as one
            // entry, so it may hold several lines joined by newlines.
            File.WriteAllLines(l_project, new[]
            {
                "[BEGIN_GENERAL]", "schema=1", "[END_GENERAL]",
                "[BEGIN_MARKERS]", "mqtt_broker=127.0.0.1", "mqtt_port=1883", "mqtt_data_folder=" + l_dataFile, "[END_MARKERS]",
                "[BEGIN_CAMERA_LIST]", "Cam1,127.0.0.1,S1,1,,", "Cam2,127.0.0.1,S2,1,,", "[END_CAMERA_LIST]",
                "[BEGIN_DATA_EVENTS_LIST]", "Red|Cam1|Area1|L1|red|255,0,0", "Empty|Cam1|Area1|L1|empty|0,255,0",
                "Blue|Cam2|Area1|L2|blue|0,0,255", "[END_DATA_EVENTS_LIST]",
                "[BEGIN_DASHBOARD_ELEMENTS]", "legend_side=True", i_dashboardSettings, "[END_DASHBOARD_ELEMENTS]"
            });
            return l_project;
        }

        static Control Find(DashboardForm i_form, string i_name)
        {
            // searchAllChildren is true because the controls sit inside the split container's
            // panels; Single throws unless exactly one control has the name.
            return i_form.Controls.Find(i_name, true).Single();
        }

        static DataGridView Grid(DashboardForm i_form)
        {
            return (DataGridView)Find(i_form, "Grid");
        }

        // One character a cell: '.' unpainted, else r, g or b for the channel that is full.
        static string[] Rows(DashboardForm i_form)
        {
            // Each row becomes header, colon, then one letter per cell, for example "Red:rr.r". R
            // is tested first, so 255,0,0 gives r, 0,255,0 gives g and 0,0,255 gives b.
            return Grid(i_form).Rows.Cast<DataGridViewRow>()
                .Select(l_row => l_row.HeaderCell.Value + ":" + string.Concat(l_row.Cells.Cast<DataGridViewCell>()
                    .Select(l_cell => l_cell.Style.BackColor.IsEmpty ? '.' : l_cell.Style.BackColor.R == 255 ? 'r' : l_cell.Style.BackColor.G == 255 ? 'g' : 'b')))
                .ToArray();
        }

        static void Invoke(DashboardForm i_form, string i_handler)
        {
            // The handlers are private, so they are found with NonPublic | Instance and called
            // with a null sender, as the designer wiring would.
            typeof(DashboardForm).GetMethod(i_handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(i_form, new object[] { null, EventArgs.Empty });
        }

        //--------------------------
        [Fact]
        public void PlotsOneColumnPerMatchingMessageAndPaintsEachPeriod()
        {
            // The form is never shown; LoadProject is called directly because DashboardForm_Load
            // would read the command line instead.
            using (DashboardForm l_form = new DashboardForm())
            {
                Assert.True(l_form.LoadProject(WriteProject("num_max_cols=10")));

                DataGridView l_grid = Grid(l_form);
                // 4000 has an unknown serial and 5000 another area, so they get no column, while
                // the string timestamp 6000 reads like a number.
                Assert.Equal(new[] { "1000", "2000", "3000", "6000" }, l_grid.Columns.Cast<DataGridViewColumn>().Select(l_col => l_col.Name));
                Assert.Contains("Camera: Cam2", l_grid.Columns[1].ToolTipText);
                Assert.Contains("Payload: blue", l_grid.Columns[1].ToolTipText);
                // A period lasts until the column before the camera's next matching message.
                Assert.Equal(new[] { "Red:rr.r", "Empty:..g.", "Blue:.bbb" }, Rows(l_form));
                Assert.Equal("Plot messages:   4", Find(l_form, "label_count").Text);
            }
        }

        [Fact]
        public void PanButtonsMoveTheWindowOverTheMessages()
        {
            using (DashboardForm l_form = new DashboardForm())
            {
                // With two columns, LoadProject pans to the end, so the window holds messages 3
                // and 4 and only the start and left buttons are enabled.
                l_form.LoadProject(WriteProject("num_max_cols=2"));
                Label l_count = (Label)Find(l_form, "label_count");
                Assert.Equal("Plot messages:   3-4 out of 4", l_count.Text);
                Assert.True(Find(l_form, "button_start").Enabled);
                Assert.False(Find(l_form, "button_end").Enabled);

                Invoke(l_form, "button_start_Click");
                Assert.Equal("Plot messages:   1-2 out of 4", l_count.Text);
                Assert.False(Find(l_form, "button_left").Enabled);
                Assert.True(Find(l_form, "button_right").Enabled);
                // The red period of 1000 runs on under the blue message of the other camera.
                Assert.Equal(new[] { "Red:rr", "Empty:..", "Blue:.b" }, Rows(l_form));

                Invoke(l_form, "button_right_Click");
                Assert.Equal("Plot messages:   3-4 out of 4", l_count.Text);
                // Red stops before 3000 because Cam1's next message is the Empty one there. Blue
                // runs on because Cam2 has no later message.
                Assert.Equal(new[] { "Red:.r", "Empty:g.", "Blue:bb" }, Rows(l_form));

                Invoke(l_form, "button_left_Click");
                Assert.Equal("Plot messages:   1-2 out of 4", l_count.Text);
            }
        }

        [Fact]
        public void HideEmptyPayloadDropsTheEmptyRows()
        {
            using (DashboardForm l_form = new DashboardForm())
            {
                // Only the Empty row goes; the other rows are painted exactly as without the
                // setting.
                l_form.LoadProject(WriteProject("hide_empty_payload=True"));
                Assert.Equal(new[] { "Red:rr.r", "Blue:.bbb" }, Rows(l_form));
            }
        }

        [Fact]
        public void AutoRefreshShowsAppendedMessages()
        {
            using (DashboardForm l_form = new DashboardForm())
            {
                // The rate is in seconds, so 1 gives the 1000 ms interval checked below.
                l_form.LoadProject(WriteProject("is_auto_refresh=True" + Environment.NewLine + "auto_refresh_rate=1" + Environment.NewLine + "num_max_cols=4"));
                System.Windows.Forms.Timer l_timer = (System.Windows.Forms.Timer)typeof(DashboardForm)
                    .GetField("timer_refresh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_form);
                Assert.True(l_timer.Enabled);
                Assert.Equal(1000, l_timer.Interval);

                // Appended the way the listener does it: the closing bracket moves behind the new message.
                string l_dataFile = Path.Combine(m_dir, "data.json");
                string l_text = File.ReadAllText(l_dataFile);
                // Cutting after the last '}' drops the newline and ']' and then closes the array
                // again, so the file stays valid JSON with five matching messages.
                File.WriteAllText(l_dataFile, l_text.Substring(0, l_text.LastIndexOf('}') + 1) + "," + Environment.NewLine +
                    Message("7000", "S2", "Area1", "L2", "blue") + Environment.NewLine + "]");
                // Calling the tick handler directly avoids waiting a second for the timer.
                Invoke(l_form, "timer_refresh_Tick");

                // The window was at the end, so it follows the new message.
                Assert.Equal("Plot messages:   2-5 out of 5", Find(l_form, "label_count").Text);
                // The window 2-5 holds 2000, 3000, 6000 and 7000, so index 3 is the new message.
                Assert.Equal("7000", Grid(l_form).Columns[3].Name);
            }
        }

        [Fact]
        public void ABadProjectPlotsNothing()
        {
            string l_project = WriteProject("num_max_cols=10");
            // Without its end marker the camera list cannot be parsed, so LoadProject fails before
            // any column is built.
            File.WriteAllLines(l_project, File.ReadAllLines(l_project).Where(l_line => l_line != "[END_CAMERA_LIST]"));
            using (DashboardForm l_form = new DashboardForm())
            {
                Assert.False(l_form.LoadProject(l_project));
                Assert.Equal(0, Grid(l_form).ColumnCount);
            }
        }

        //--------------------------
        [Fact]
        public void CommonFindsTheNextMessageAndFormatsHeaders()
        {
            ConfigParser l_parser = new ConfigParser();
            Assert.True(l_parser.ParseProject(WriteProject("num_max_cols=10")));
            Data l_data = new Data();
            l_data.Load(l_parser);
            Common l_common = new Common();
            Hashtable l_dict = l_data.m_DataEventMqttJsonDict;
            ArrayList l_events = l_parser.m_SavedDataEventsList;

            // The next message is looked for over all events of the camera, never another camera's.
            Assert.Equal("3000", l_common.FindNextMsgFromCamera("1000", "Cam1", l_dict, l_events).timestamp);
            Assert.Equal("2000", l_common.FindNextMsgFromCamera("1000", "Cam2", l_dict, l_events).timestamp);
            Assert.Null(l_common.FindNextMsgFromCamera("6000", "Cam1", l_dict, l_events));
            Assert.Null(l_common.FindNextMsgFromCamera("2000", "Cam2", l_dict, l_events));

            // 1734160003000 ms is 1734160003 s, and 1734160003 mod 60 is 43, so the seconds read
            // 43. The regexes leave date and hours open because they depend on the local time
            // zone.
            string l_timestamp = "1734160003000";
            Assert.Matches(new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:43$"), l_common.TimestampMillisToColumnHeader(l_timestamp, l_parser));
            // With the date off the header is HH:mm:ss. With seconds off it is HH:mm. With the
            // time off too the format list is empty and "" is returned. Seconds alone give "ss",
            // here "43".
            l_parser.m_ChDate = false;
            Assert.Matches(new Regex(@"^\d{2}:\d{2}:43$"), l_common.TimestampMillisToColumnHeader(l_timestamp, l_parser));
            l_parser.m_ChSecs = false;
            Assert.Matches(new Regex(@"^\d{2}:\d{2}$"), l_common.TimestampMillisToColumnHeader(l_timestamp, l_parser));
            l_parser.m_ChTime = false;
            Assert.Equal("", l_common.TimestampMillisToColumnHeader(l_timestamp, l_parser));
            l_parser.m_ChSecs = true;
            Assert.Equal("43", l_common.TimestampMillisToColumnHeader(l_timestamp, l_parser));
            // The milliseconds part of the timestamp is 000, hence .000.
            Assert.Matches(new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:43\.000$"), l_common.TimestampUTCMillisToLocalFullString(l_timestamp));
        }

        //--------------------------
        [Fact]
        public void ConfigParserRoundTripsTheExampleAndRejectsShortEvents()
        {
            ConfigParser l_parser = new ConfigParser();
            // The relative path is the example project in the test's working directory, with three
            // events, ten columns and the legend at the side.
            Assert.True(l_parser.ParseProject("project.am1"));
            Assert.Equal(3, l_parser.m_SavedDataEventsList.Count);
            Assert.Equal(10, l_parser.m_NumMaxCols);
            Assert.True(l_parser.m_LegendSide);

            string l_saved = Path.Combine(m_dir, "saved.am1");
            // SerializeProject returns a non-generic collection, so its lines are cast to string
            // before writing.
            File.WriteAllLines(l_saved, l_parser.SerializeProject().Cast<string>());
            ConfigParser l_reloaded = new ConfigParser();
            Assert.True(l_reloaded.ParseProject(l_saved));
            // A second serialization must match the first, and every line containing '|' must be
            // the same as in the example file.
            Assert.Equal(l_parser.SerializeProject(), l_reloaded.SerializeProject());
            Assert.Equal(File.ReadAllLines("project.am1").Where(l_line => l_line.Contains("|")), File.ReadAllLines(l_saved).Where(l_line => l_line.Contains("|")));

            // The replaced Yard alarm line has five fields with no payload, one fewer than an
            // event needs, so parsing must fail.
            File.WriteAllLines(l_saved, File.ReadAllLines("project.am1").Select(l_line => l_line.StartsWith("Yard alarm|") ? "Yard alarm|Yard|Area1|Alarm|240,200,0" : l_line));
            Assert.False(new ConfigParser().ParseProject(l_saved));
        }
    }
}
