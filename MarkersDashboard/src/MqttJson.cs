using System.Text.Json.Nodes;

namespace MarkersDashboard
{
    /// <summary>
    /// One camera message as the listener stored it in the data file, for example
    /// {"timestamp":1734160000000,"message":{"source":{"serial":"S1","area":"Area1","logic":"L1"},"data":{"payload":"red"}}}.
    /// Only the members that the dashboard reads are kept; other fields are ignored.
    /// </summary>
    public class MqttJson
    {
        // UTC milliseconds since the epoch, kept as text because the plotter names its columns
        // with it. The file may hold it as a JSON number or a string; both read the same.
        public string timestamp;
        public MqttMessage message = new MqttMessage();

        //--------------------------
        public MqttJson(JsonNode i_node)
        {
            timestamp = i_node["timestamp"]?.ToString();
            message.source.serial = i_node["message"]?["source"]?["serial"]?.ToString();
            message.source.area = i_node["message"]?["source"]?["area"]?.ToString();
            message.source.logic = i_node["message"]?["source"]?["logic"]?.ToString();
            message.data.payload = i_node["message"]?["data"]?["payload"]?.ToString();
        }
    }


    public class MqttMessage
    {
        public MqttSource source = new MqttSource();
        public MqttData data = new MqttData();
    }


    public class MqttSource
    {
        public string serial;
        public string area;
        public string logic;
    }


    public class MqttData
    {
        public string payload;
    }
}
