using MQTTnet;
using System.Text;

namespace MarkersDashboard
{
    class Program
    {
        /// <summary>
        /// Default data path only; Main replaces it with the project file's mqtt_data_folder value
        /// before any message handler can run.
        /// </summary>
        static string g_MqttDataFile = "D:\\Data\\mqtt_data1.json";

        static async Task Main(string[] args)
        {
            string project_file_path = "";

            ConfigParser parser = new ConfigParser();

            string brokerAddress = "192.168.0.40";

            int brokerPort = 1883; 

            
            Console.WriteLine("MarkersMqttListener by BelteNix Intelligent Technology");
            // A wrong argument count does not end the program; it prints the usage line and falls
            // back to a fixed project path.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: MarkersMqttListener.exe [project file path]");
                project_file_path = "C:\\BELTENIX\\DataProjects\\project2.am1";
            }
            else
            {
                project_file_path = args[0];
            }

            foreach (var arg in args)
            {
                Console.WriteLine("Received Arguments: " + arg);
            }



            // Parse the project file
            if(!parser.ParseProject(project_file_path))
            {
                Console.WriteLine("Error parsing project file.");
                return;
            }
           
            var mqttFactory = new MQTTnet.MqttClientFactory();
            var mqttClient = mqttFactory.CreateMqttClient();

            // The project file values replace the defaults above, so the broker endpoint always
            // comes from the file once parsing succeeds.
            brokerAddress = parser.m_BrokerIP;
            brokerPort = parser.m_BrokerPort;


            g_MqttDataFile = parser.m_MqttDataFile;


            string brokerUsername = parser.m_BrokerUsername;
            string brokerPassword = parser.m_BrokerPassword;

            // Set MQTT client options
            var optionsBuilder = new MqttClientOptionsBuilder()
                .WithClientId("BeltenixMarkersMqttListener")
                .WithTcpServer(brokerAddress, brokerPort)
                .WithCredentials(brokerUsername, brokerPassword) // Set username and password
                .WithCleanSession();

            var options = optionsBuilder.Build();


            // The handler is attached before connecting and subscribing, so messages that arrive
            // as soon as a subscription is active are still processed.
            mqttClient.ApplicationMessageReceivedAsync += async e =>
            {
                // Convert the payload to a C# string
                var payload = Encoding.UTF8.GetString(e.ApplicationMessage.Payload);

                // Process the received message for all cameras
                await ProcessPayloadAsync(payload);
            };

            // Any connection failure, such as a refused connection, bad credentials or an
            // unreachable host, ends the program without subscribing.
            try
            {
                var connectResult = await mqttClient.ConnectAsync(options);
                // A broker that refuses the login answers with a result code, not an exception.
                if (connectResult.ResultCode != MqttClientConnectResultCode.Success)
                {
                    throw new Exception(connectResult.ResultCode.ToString());
                }
            }
            catch
            {
                Console.WriteLine("Could not connect to MQTT broker at " + brokerAddress);

                Console.WriteLine("Make sure the MQTT broker is running.");

                return;
            }
            Console.WriteLine("Connected to MQTT broker.");

            var cameraList = parser.m_SavedCameraList;

            // Every listed camera is subscribed, whatever its collect flag is.
            foreach (Camera camera in cameraList)
            {

                Console.WriteLine("Name: " + camera.name + " Collect: " + camera.collect + " Serial: " + camera.serial + " IP: " + camera.ip + " Uid: " + camera.uid);

                // Subscribe to a topic
                string topic = "axis/" + camera.serial + "/event/tns:axis/CameraApplicationPlatform/BelteNixMarkers/#";

                var subscribeOptions = new MqttTopicFilterBuilder()
          .WithTopic(topic)
          .Build();

                await mqttClient.SubscribeAsync(subscribeOptions);


                Console.WriteLine("Subscribed to topic: " + topic);
            }


            

            Console.WriteLine("The data will be written to Data File: " + g_MqttDataFile);

            Console.WriteLine("Press any key to exit.");
            // Messages are handled on the client's own tasks while this call blocks; the program
            // listens until a key is pressed.
            Console.ReadKey();

            await mqttClient.DisconnectAsync();
        }



        /// <summary>
        /// Keeps the data file as one bracketed array: each message is written verbatim, on its own
        /// line, before a closing "]". For example, a first payload {"a":1} on Windows gives
        /// "[\r\n{"a":1}\r\n]".
        /// </summary>
        private static async Task ProcessPayloadAsync(string payload)
        {

            Console.WriteLine("Received message: " + payload);


            var fileInfo = new FileInfo(g_MqttDataFile);
            // A missing or zero-length file starts a new array containing just this payload.
            if (!fileInfo.Exists || fileInfo.Length == 0)
            {
                // File does not exist or is empty, write the payload to the file
                await File.WriteAllTextAsync(g_MqttDataFile, "["+Environment.NewLine+payload + Environment.NewLine + "]");
            }
            else
            {

                // File exists and is not empty, first append a , and esc_line after the last entry
                byte[] delimiter = Encoding.UTF8.GetBytes("," + Environment.NewLine);

                byte[] esc_line = Encoding.UTF8.GetBytes(Environment.NewLine);

                // Open the file for reading and writing
                using (var fileStream = new FileStream(g_MqttDataFile, FileMode.Open, FileAccess.ReadWrite))
                {
                    // Scan backwards from the end of the file
                    for (int i = 1; i <= fileInfo.Length; i++)
                    {
                        // After the one-byte read, the stream position sits just past the byte
                        // that was found, so the next write lands immediately after it.
                        fileStream.Seek(-i, SeekOrigin.End);


                        // Read one byte
                        byte[] lastByte = new byte[1];
                        fileStream.Read(lastByte, 0, 1);

                        // A '[' found before any '}' means the array has no entries yet, so no
                        // comma is written.
                        if (lastByte[0] == '[')
                        {
                            // Write a line break after the opening bracket
                            fileStream.Write(esc_line, 0, esc_line.Length);
                            // If neither character is found, nothing is written here and the
                            // payload is written at the position of the last byte read.
                            break;
                        }else if(lastByte[0] == '}')
                        {
                            // Write the delimiter after the last entry
                            fileStream.Write(delimiter, 0, delimiter.Length);
                            break;
                        }
                    }

                    
                    // The closing bracket is written again after every append, so the file ends
                    // with "]" after each message.
                    byte[] payloadBytes = Encoding.UTF8.GetBytes(payload +Environment.NewLine+ "]");

                    // Append the payload to the end of the file
                    fileStream.Write(payloadBytes);
                }
                
            }


         }
    }
}
