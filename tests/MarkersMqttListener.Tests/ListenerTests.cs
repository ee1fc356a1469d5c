/*
 * Drives the MarkersDashboard assembly through reflection and real files. One test feeds three
 * payloads through the private message handler and reads back the JSON array on disk. Another
 * round-trips a project file through ConfigParser and checks that damaged copies are rejected. The
 * last runs the entry point against a closed port, a broker that refuses the login and a truncated
 * project, then reads what it printed. The last two tests read project.am1 from the working
 * directory, and every test deletes its GUID-named temp files in finally.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using MarkersDashboard;
using Xunit;

namespace MarkersMqttListener.Tests
{
    public class ListenerTests
    {
        //--------------------------
        [Fact]
        public async Task EachMessageIsAppendedToOneJsonArrayInArrivalOrder()
        {
            // Program is internal and keeps its data path private, so the test reaches both the
            // way the message handler does, without changing Program.cs.
            Type l_program = typeof(ConfigParser).Assembly.GetType("MarkersDashboard.Program")!;
            string l_dataFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // Pointing the static field at a fresh GUID-named file before any call means the file
            // starts absent, so the array read back holds nothing but these payloads.
            l_program.GetField("g_MqttDataFile", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, l_dataFile);
            MethodInfo l_process = l_program.GetMethod("ProcessPayloadAsync", BindingFlags.NonPublic | BindingFlags.Static)!;

            string[] l_payloads =
            {
                "{\"timestamp\":1,\"message\":{\"data\":{\"payload\":\"a\"}}}",
                "{\"timestamp\":2,\"message\":{\"data\":{\"payload\":\"b\"}}}",
                "{\"timestamp\":3,\"message\":{\"data\":{\"payload\":\"c\"}}}"
            };
            try
            {
                foreach (string l_payload in l_payloads)
                {
                    // Invoke hands back the Task as object; awaiting each one before starting the
                    // next keeps the writes sequential, which is what makes the order 1, 2, 3
                    // checkable.
                    await (Task)l_process.Invoke(null, new object[] { l_payload })!;
                }

                using JsonDocument l_doc = JsonDocument.Parse(File.ReadAllText(l_dataFile));
                // The sequences are compared element by element, so a missing, duplicated or
                // reordered entry fails, and GetInt64 requires each timestamp to be a JSON number.
                Assert.Equal(new[] { 1L, 2L, 3L },
                    l_doc.RootElement.EnumerateArray().Select(l_e => l_e.GetProperty("timestamp").GetInt64()));
            }
            finally
            {
                File.Delete(l_dataFile);
            }
        }

        //--------------------------
        [Fact]
        public void ConfigParserReadsWritesAndRejectsProjects()
        {
            ConfigParser l_parser = new ConfigParser();
            Assert.True(l_parser.ParseProject("project.am1"));
            Assert.Equal("127.0.0.1", l_parser.m_BrokerIP);
            Assert.Equal(1883, l_parser.m_BrokerPort);
            Assert.Equal("mqtt_data.json", l_parser.m_MqttDataFile);
            Assert.Equal(2, l_parser.m_SavedCameraList.Count);
            Assert.Equal(3, l_parser.m_SavedDataEventsList.Count);

            // What SerializeProject writes must load back to the same settings.
            string l_saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".am1");
            string l_bad = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".am1");
            try
            {
                // Each serialized item is cast to string, so a non-string element would throw here
                // rather than reach the file.
                File.WriteAllLines(l_saved, l_parser.SerializeProject().Cast<string>());
                ConfigParser l_reloaded = new ConfigParser();
                Assert.True(l_reloaded.ParseProject(l_saved));
                // Comparing two serializations instead of the two files shows that a reload keeps
                // everything SerializeProject emits.
                Assert.Equal(l_parser.SerializeProject(), l_reloaded.SerializeProject());
                Camera l_camera = (Camera)l_reloaded.m_SavedCameraList[1]!;
                Assert.Equal("EXAMPLE00002", l_camera.serial);
                Assert.True(l_camera.collect);
                DataEvent l_event = (DataEvent)l_reloaded.m_SavedDataEventsList[0]!;
                Assert.Equal(("Entrance", "Area1", "Occupancy", "busy"), (l_event.m_CameraName, l_event.m_Area, l_event.m_Logic, l_event.m_Payload));
                Assert.Equal(220, l_event.m_Color.R);

                string[] l_lines = File.ReadAllLines("project.am1");
                // With the [END_MARKERS] line dropped the parse must fail, so the parser requires
                // that terminator.
                File.WriteAllLines(l_bad, l_lines.Where(l_line => l_line != "[END_MARKERS]"));
                Assert.False(new ConfigParser().ParseProject(l_bad));

                // The line starting with Yard, is rewritten to end in an empty trailing field, and
                // that too must be rejected.
                File.WriteAllLines(l_bad, l_lines.Select(l_line => l_line.StartsWith("Yard,") ? "Yard,127.0.0.1,EXAMPLE00002,1," : l_line));
                Assert.False(new ConfigParser().ParseProject(l_bad));
            }
            finally
            {
                File.Delete(l_saved);
                File.Delete(l_bad);
            }
        }

        //--------------------------
        [Fact]
        public void MainEndsWhenBrokerIsDownOrProjectIsBad()
        {
            // A port that was free a moment ago stands for a broker that is not running.
            TcpListener l_free = new TcpListener(IPAddress.Loopback, 0);
            // Binding port 0 lets the OS choose a free port; stopping the listener releases it, so
            // connects to that port are refused.
            l_free.Start();
            int l_port = ((IPEndPoint)l_free.LocalEndpoint).Port;
            l_free.Stop();

            MethodInfo l_main = typeof(ConfigParser).Assembly.EntryPoint!;
            string[] l_lines = File.ReadAllLines("project.am1");
            string l_down = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".am1");
            string l_bad = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".am1");
            TextWriter l_oldOut = Console.Out;
            try
            {
                // This copy differs from the fixture only in mqtt_port, so the run parses cleanly
                // and fails only at connect.
                File.WriteAllLines(l_down, l_lines.Select(l_line => l_line.StartsWith("mqtt_port=") ? "mqtt_port=" + l_port : l_line));
                File.WriteAllLines(l_bad, l_lines.Where(l_line => l_line != "[END_MARKERS]"));

                StringWriter l_downOut = new StringWriter();
                Console.SetOut(l_downOut);
                // Invoke blocks until Main returns, so Main has to end by itself after the failed
                // connect or the test hangs.
                l_main.Invoke(null, new object[] { new[] { l_down } });
                Assert.Contains("Could not connect to MQTT broker at 127.0.0.1", l_downOut.ToString());

                // A broker that refuses the login answers the CONNECT with an MQTT 5 CONNACK whose
                // reason code 0x86 means a bad user name or password.
                TcpListener l_refusing = new TcpListener(IPAddress.Loopback, 0);
                l_refusing.Start();
                // The fake broker accepts one client, reads its CONNECT into a 256-byte buffer,
                // answers with the fixed CONNACK bytes and closes when the using ends.
                Task l_refuse = Task.Run(async () =>
                {
                    using TcpClient l_client = await l_refusing.AcceptTcpClientAsync();
                    await l_client.GetStream().ReadAsync(new byte[256]);
                    await l_client.GetStream().WriteAsync(new byte[] { 0x20, 0x03, 0x00, 0x86, 0x00 });
                });
                // The listener is already started, so its port is known and Main's connect reaches
                // the fake broker.
                File.WriteAllLines(l_down, l_lines.Select(l_line => l_line.StartsWith("mqtt_port=") ? "mqtt_port=" + ((IPEndPoint)l_refusing.LocalEndpoint).Port : l_line));
                StringWriter l_refusedOut = new StringWriter();
                Console.SetOut(l_refusedOut);
                l_main.Invoke(null, new object[] { new[] { l_down } });
                // Waiting after Main returns surfaces any exception from the fake broker and
                // ensures it finished before the listener stops.
                l_refuse.Wait();
                l_refusing.Stop();
                Assert.Contains("Could not connect to MQTT broker at 127.0.0.1", l_refusedOut.ToString());
                Assert.DoesNotContain("Connected to MQTT broker.", l_refusedOut.ToString());

                StringWriter l_badOut = new StringWriter();
                Console.SetOut(l_badOut);
                // The truncated project must end Main with the parse error and without any
                // connection message.
                l_main.Invoke(null, new object[] { new[] { l_bad } });
                Assert.Contains("Error parsing project file.", l_badOut.ToString());
                Assert.DoesNotContain("Connected to MQTT broker.", l_badOut.ToString());
            }
            finally
            {
                // Restoring Console.Out keeps later output going to the real console instead of
                // the last StringWriter.
                Console.SetOut(l_oldOut);
                File.Delete(l_down);
                File.Delete(l_bad);
            }
        }
    }
}
