/*
 * Holds one data event as six settable properties assigned in constructor order. ConfigParser
 * builds these from '|'-separated project-file lines, taking m_Color from an R,G,B triple, and
 * serializes them back in the same field order.
 */
using System.Drawing;

namespace MarkersDashboard
{
    public class DataEvent
    {

        public string m_EventName { get; set; }
        public string m_CameraName { get; set; }

        public string m_Area { get; set; }

        public string m_Logic { get; set; }

        public string m_Payload { get; set; }




        public Color m_Color { get; set; }
        
        public DataEvent(string i_EventName, string i_CameraName, string i_area, string i_logic, string i_Payload, Color i_color)
        {
            m_EventName = i_EventName;
            m_CameraName = i_CameraName;
            m_Area = i_area;
            m_Logic = i_logic;
            m_Payload = i_Payload;
            m_Color = i_color;
        }
    }
}
