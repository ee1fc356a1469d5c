using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MarkersDashboard
{
    /// <summary>
    /// The messages of the data file that the listener writes, sorted out by the project's data
    /// events for the plotter.
    /// </summary>
    public class Data
    {
        //----------------------
        // Event name -> ArrayList of the MqttJson that match it. Every configured event has an
        // entry, empty when nothing matched, because the plotter walks each event's list.
        public Hashtable m_DataEventMqttJsonDict { get; set; }
        //----------------------

        //----------------------
        // The messages that match at least one event, each once, in ascending timestamp order;
        // the plotter shows one column for each.
        public List<MqttJson> m_filteredMqttJsonList { get; set; }
        //----------------------

        public Data()
        {
            m_DataEventMqttJsonDict = new Hashtable();
            m_filteredMqttJsonList = new List<MqttJson>();
        }


        /// <summary>
        /// Reads the project's data file (one JSON array) again. A message matches a data event
        /// when it comes from the event's camera and has the event's area, logic and payload. A
        /// data file that does not exist yet gives empty lists.
        /// </summary>
        public void Load(ConfigParser i_configParser)
        {
            JsonArray l_messages = new JsonArray();
            if (File.Exists(i_configParser.m_MqttDataFile))
            {
                // The listener may be appending while this reads, so its writes are allowed and an
                // array caught half written keeps the lists of the last read until the next one.
                try
                {
                    using (FileStream l_stream = new FileStream(i_configParser.m_MqttDataFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader l_reader = new StreamReader(l_stream))
                    {
                        l_messages = JsonNode.Parse(l_reader.ReadToEnd()).AsArray();
                    }
                }
                catch (JsonException)
                {
                    return;
                }
            }

            Hashtable l_dict = new Hashtable();
            foreach (DataEvent l_dataEvent in i_configParser.m_SavedDataEventsList)
            {
                l_dict[l_dataEvent.m_EventName] = new ArrayList();
            }

            List<MqttJson> l_filtered = new List<MqttJson>();
            foreach (JsonNode l_node in l_messages)
            {
                MqttJson l_msg = new MqttJson(l_node);
                bool l_matched = false;
                foreach (DataEvent l_dataEvent in i_configParser.m_SavedDataEventsList)
                {
                    Camera l_camera = i_configParser.GetCameraByName(l_dataEvent.m_CameraName);
                    if (l_camera != null && l_msg.message.source.serial == l_camera.serial &&
                        l_msg.message.source.area == l_dataEvent.m_Area &&
                        l_msg.message.source.logic == l_dataEvent.m_Logic &&
                        l_msg.message.data.payload == l_dataEvent.m_Payload)
                    {
                        ((ArrayList)l_dict[l_dataEvent.m_EventName]).Add(l_msg);
                        l_matched = true;
                    }
                }
                if (l_matched)
                {
                    l_filtered.Add(l_msg);
                }
            }

            m_DataEventMqttJsonDict = l_dict;
            // OrderBy is stable, so messages with the same timestamp keep their arrival order.
            m_filteredMqttJsonList = l_filtered.OrderBy(l_msg => Convert.ToInt64(l_msg.timestamp)).ToList();
        }


        // Index of the first plotted message with this timestamp, or -1
        public int GetMessageIndexFromTimestamp(string i_timestamp)
        {
            return m_filteredMqttJsonList.FindIndex(l_msg => l_msg.timestamp == i_timestamp);
        }
    }
}
