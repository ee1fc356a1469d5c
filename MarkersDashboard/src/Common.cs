using System.Collections;

namespace MarkersDashboard
{
    /// <summary>
    /// Timestamp formatting and message look-ups that the plotter shares. Timestamps are UTC
    /// milliseconds since the epoch, as text.
    /// </summary>
    public class Common
    {
        //--------------------------
        // Local date and time with seconds and milliseconds, for the column tooltips
        public string TimestampUTCMillisToLocalFullString(string i_timestamp)
        {
            return TimestampToLocal(i_timestamp).ToString("yyyy-MM-dd HH:mm:ss.fff");
        }


        //--------------------------
        // Local time with only the parts that the project switches on: date, hours:minutes and
        // seconds; empty when all are off.
        public string TimestampMillisToColumnHeader(string i_timestamp, ConfigParser i_configParser)
        {
            List<string> l_parts = new List<string>();
            if (i_configParser.m_ChDate)
            {
                l_parts.Add("yyyy-MM-dd");
            }
            if (i_configParser.m_ChTime)
            {
                l_parts.Add(i_configParser.m_ChSecs ? "HH:mm:ss" : "HH:mm");
            }
            else if (i_configParser.m_ChSecs)
            {
                l_parts.Add("ss");
            }

            // An empty format would give DateTime's full default text, so it is caught here.
            if (l_parts.Count == 0)
            {
                return "";
            }
            return TimestampToLocal(i_timestamp).ToString(string.Join(" ", l_parts));
        }


        //--------------------------
        // Over the data events of that camera, the matching message that comes first after the
        // given timestamp, or null when there is none. It ends the period that a message paints.
        public MqttJson FindNextMsgFromCamera(string i_timestamp, string i_cameraName, Hashtable i_dataEventMqttJsonDict, ArrayList i_dataEvents)
        {
            long l_after = Convert.ToInt64(i_timestamp);
            MqttJson l_next = null;
            foreach (DataEvent l_dataEvent in i_dataEvents)
            {
                ArrayList l_matches = i_dataEventMqttJsonDict[l_dataEvent.m_EventName] as ArrayList;
                if (l_dataEvent.m_CameraName != i_cameraName || l_matches == null)
                {
                    continue;
                }
                foreach (MqttJson l_msg in l_matches)
                {
                    long l_time = Convert.ToInt64(l_msg.timestamp);
                    if (l_time > l_after && (l_next == null || l_time < Convert.ToInt64(l_next.timestamp)))
                    {
                        l_next = l_msg;
                    }
                }
            }
            return l_next;
        }


        //--------------------------
        DateTime TimestampToLocal(string i_timestamp)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(Convert.ToInt64(i_timestamp)).LocalDateTime;
        }
    }
}
