//*****************************************************************************
//
// PROJECT CLASS LIST
//
// Camera
// DataEvent
// ConfigParser
//
//*****************************************************************************
// HEADER INCLUDES
#region HEADER_INCLUDES
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
#endregion HEADER_INCLUDES


namespace MarkersDashboard
{
    // Class to store basic info for a camera
    public class Camera
    {
        /// <summary>
        /// Holds the dashboard's settings, its camera list and its data-event list in memory, and
        /// converts them to and from a line-based text file. The ConfigParser constructor gives
        /// every setting a default. ParseProject reads a file and passes the full line list to one
        /// parser per section; each parser finds its own [BEGIN_…]/[END_…] marker lines, takes the
        /// lines between them and overwrites the matching members. SerializeProject does the
        /// reverse: it builds each section as lines wrapped in the same markers and joins them in a
        /// fixed order. Camera and DataEvent are plain records kept in two ArrayLists, which
        /// GetCameraBySerial and GetCameraByName search from the start.
        /// </summary>
        public string name;
        public string ip;
        public string serial;
        /// <summary>
        /// Written to the file as "1" for true and "0" for false; on reading, only the exact text
        /// "1" gives true.
        /// </summary>
        public bool collect;
        /// <summary>
        /// The uid and pwd values are written into the comma-separated camera line exactly as
        /// stored, so they must not contain a comma or the line no longer splits into six fields.
        /// </summary>
        public string uid;
        public string pwd;

        public Camera(string i_name, string i_ip, string i_serial, bool i_collect, string i_uid, string i_pwd)
        {
            name = i_name;
            ip = i_ip;
            serial = i_serial;
            collect = i_collect;
            uid = i_uid;
            pwd = i_pwd;
        }
    }


    // Class to store basic info for a data event
    public class DataEvent
    {
        public string m_EventName { get; set; }
        public string m_CameraName { get; set; }
        public string m_Area { get; set; }
        public string m_Logic { get; set; }
        public string m_Payload { get; set; }
        /// <summary>
        /// Only the R, G and B channels are saved, so any alpha set here is lost on a save and
        /// reload. FromArgb(r, g, b) restores alpha as 255.
        /// </summary>
        public System.Drawing.Color m_Color { get; set; }

        /// <summary>
        /// Stores the arguments unchanged, with no checks. Any of the five text fields that
        /// contains '|' will later be split into extra fields by ParseDataEventsList.
        /// </summary>
        public DataEvent(string i_EventName, string i_CameraName, string i_area, string i_logic, string i_Payload, System.Drawing.Color i_color)
        {
            m_EventName = i_EventName;
            m_CameraName = i_CameraName;
            m_Area = i_area;
            m_Logic = i_logic;
            m_Payload = i_Payload;
            m_Color= i_color;
        }
    }


    // Class to serialize and unseralize the configuration file
    public class ConfigParser
    {
        //----------------------
        // Internal parameters
        //-- General
        public string m_Schema { get; set; }

        //-- Markers
        public string m_MqttDataFile { get; set; }
        //-- Broker address & port
        public string m_BrokerIP { get; set; }
        /// <summary>
        /// Stays 0 unless the markers section has an mqtt_port line. That value goes through
        /// int.Parse, so non-numeric text throws instead of leaving the default.
        /// </summary>
        public int m_BrokerPort { get; set; }
        //-- Broker User & Password
        public string m_BrokerUsername { get; set; }
        /// <summary>
        /// Saved as a plain "mqtt_broker_pwd=" line. ParseMarkers splits only at the first '=', so
        /// a password containing '=' survives a round trip.
        /// </summary>
        public string m_BrokerPassword { get; set; }

        //-- Dashboard Elements
        public bool m_DashAutoRefresh { get; set; }
        /// <summary>
        /// Read with int.Parse from "auto_refresh_rate". Nothing limits the range, so 0 or a
        /// negative number is accepted as it is.
        /// </summary>
        public int m_DashRefreshRate { get; set; }
        public bool m_HideEmptyPayload { get; set; }
        /// <summary>
        /// ParseDashBoardElements splits on every '='. A title containing '=' therefore gives more
        /// than two parts, the line is skipped, and the title keeps its previous value after
        /// reload.
        /// </summary>
        public string m_Title { get; set; }
        public int m_TitleFontSize { get; set; }
        public int m_TextFontSize { get; set; }
        /// <summary>
        /// Each colour is saved as "R,G,B" decimal text and rebuilt with FromArgb. A component
        /// outside 0–255 in the file makes FromArgb throw ArgumentException.
        /// </summary>
        public System.Drawing.Color m_TextColor { get; set; }
        public System.Drawing.Color m_BackgroundColor { get; set; }
        public System.Drawing.Color m_TitleColor { get; set; }
        public System.Drawing.Color m_PlotBackgroundColor { get; set; }
        public System.Drawing.Color m_TimelineBackgroundColor { get; set; }
        /// <summary>
        /// Saved with bool.ToString ("True"/"False") and read with Convert.ToBoolean, which ignores
        /// case. Any other text throws FormatException.
        /// </summary>
        public bool m_ChDate { get; set; }
        public bool m_ChTime { get; set; }
        public bool m_ChSecs { get; set; }
        /// <summary>
        /// Defaults to 20 and is read with int.Parse; no upper or lower limit is enforced.
        /// </summary>
        public int m_NumMaxCols {  get; set; }
        public bool m_LegendSide {  get; set; }
        public bool m_LegendDown { get; set; }
        public bool m_ShowPlot { get; set; }
        public bool m_ShowTimeline { get; set; }
        /// <summary>
        /// Free text, stored and written back verbatim; the parser does not check it against any
        /// fixed set of values.
        /// </summary>
        public string m_Timeframe { get; set; }
        //----------------------

        //----------------------
        // Camera list to store the cameras available
        public ArrayList m_SavedCameraList { get; set; }
        //----------------------

        //----------------------
        // Data Events list
        public ArrayList m_SavedDataEventsList { get; set; }
        //----------------------

        public ConfigParser()
        {
            // Initializations
            m_SavedCameraList = new ArrayList();
            // Both lists start empty and are replaced, not appended to, by ParseCameraList and
            // ParseDataEventsList. Every default set below stays in effect if the file is empty or
            // a section leaves out that key.
            m_SavedDataEventsList = new ArrayList();
            m_Schema = "1";
            m_MqttDataFile = "D:\\MqttData.txt";
            m_BrokerIP = "";
            m_BrokerPort = 0;
            m_BrokerUsername = "";
            m_BrokerPassword = "";
            m_DashAutoRefresh = false;
            m_DashRefreshRate = 1;
            m_HideEmptyPayload = false;
            m_Title = "BelteNix Markers Dashboard";
            m_TitleFontSize = 12;
            m_TextFontSize = 10;
            m_TextColor = System.Drawing.Color.LightGray;
            m_BackgroundColor = System.Drawing.Color.FromArgb(0, 48, 73);
            m_PlotBackgroundColor = System.Drawing.Color.FromArgb(0, 48, 73);
            m_TimelineBackgroundColor = System.Drawing.Color.FromArgb(31, 31, 31);
            m_TitleColor = System.Drawing.Color.White;
            m_ChDate = true; 
            m_ChTime = true;
            m_ChSecs = true;
            m_NumMaxCols = 20;
            m_LegendSide = false;
            m_LegendDown = true;
            m_ShowPlot = true;
            m_ShowTimeline = true;
            m_Timeframe = "Hour";
        }


        // Finds the camera with the serial number specified
        public Camera GetCameraBySerial(string i_Serial)
        {
            // Linear scan in list order using ordinal string equality; the first match wins, so a
            // duplicate serial after it is never returned.
            foreach (Camera l_cam in m_SavedCameraList)
            {
                if (l_cam.serial == i_Serial)
                {
                    return l_cam;
                }
            }
            // Null means no camera matched; callers must check for it before using the result.
            return null;
        }


        // Finds the camera with the name specified
        public Camera GetCameraByName(string i_Name)
        {
            // Same linear, first-match rule as GetCameraBySerial, but compares name, which is
            // case-sensitive.
            foreach (Camera l_cam in m_SavedCameraList)
            {
                if (l_cam.name == i_Name)
                {
                    return l_cam;
                }
            }
            return null;
        }


        /// <summary>
        /// Rebuilds m_SavedCameraList from the lines between [BEGIN_CAMERA_LIST] and
        /// [END_CAMERA_LIST]. Returns false if either marker is missing or any line inside does not
        /// split into exactly six comma-separated fields.
        /// </summary>
        private bool ParseCameraList(ArrayList lines)
        {
            int l_index = 0;
            int l_startIndex = -1;
            int l_endIndex = -1;
            ArrayList l_camerasList;

            // Find the beginning and the end
            foreach (string l_line in lines)
            {
                // Markers must match the whole line exactly, so leading or trailing spaces hide
                // them. If a marker appears more than once, the last occurrence wins because the
                // index is overwritten on every hit.
                if (l_line == "[BEGIN_CAMERA_LIST]")
                {
                    l_startIndex = l_index;
                }
                if (l_line == "[END_CAMERA_LIST]")
                {
                    l_endIndex = l_index;
                }
                l_index += 1;
            }
            // A missing marker returns before m_SavedCameraList is touched, so the previous list
            // survives.
            if ((l_startIndex == -1) || (l_endIndex == -1))
            {
                return false;
            }

            // Crop the lines that are within the list
            l_camerasList = new ArrayList();
            // If the end marker comes before the begin marker, this loop takes no lines. The list
            // is then cleared and the method still returns true.
            for (int j = l_startIndex + 1; j < l_endIndex; j++)
            {
                l_camerasList.Add(lines[j]);
            }

            // Organize the lines into a list of Camera Types
            m_SavedCameraList = new ArrayList();
            foreach (string l_line in l_camerasList)
            {
                string[] l_parsedLine = l_line.Split(',');
                // A blank line inside the section splits into one field and fails this check, so
                // it aborts the whole parse. Example: "A,B,C,1,D,E" gives six fields and collect
                // true; "A,B,C" gives three and returns false.
                if (l_parsedLine.Length == 6)  // Verify that there are exactly 6 items
                {
                    bool l_collect = l_parsedLine[3] == "1";
                    Camera l_cam = new Camera(l_parsedLine[0], l_parsedLine[1], l_parsedLine[2], l_collect, l_parsedLine[4], l_parsedLine[5]);
                    m_SavedCameraList.Add(l_cam);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Same marker-and-crop scheme as ParseCameraList, for
        /// [BEGIN_DATA_EVENTS_LIST]/[END_DATA_EVENTS_LIST]. Fields are split on '|' so that the
        /// last field can hold a comma-separated RGB triple.
        /// </summary>
        private bool ParseDataEventsList(ArrayList lines)
        {
            int l_index = 0;
            int l_startIndex = -1;
            int l_endIndex = -1;
            ArrayList l_dataEventsList;

            // Find the beginning and the end
            foreach (string l_line in lines)
            {
                if (l_line == "[BEGIN_DATA_EVENTS_LIST]")
                {
                    l_startIndex = l_index;
                }
                if (l_line == "[END_DATA_EVENTS_LIST]")
                {
                    l_endIndex = l_index;
                }
                l_index += 1;
            }
            if ((l_startIndex == -1) || (l_endIndex == -1))
            {
                return false;
            }

            // Crop the lines that are within the list
            l_dataEventsList = new ArrayList();
            for (int j = l_startIndex + 1; j < l_endIndex; j++)
            {
                l_dataEventsList.Add(lines[j]);
            }

            // Organize the lines into a list of DataEvent Types
            m_SavedDataEventsList = new ArrayList();
            foreach (string l_line in l_dataEventsList)
            {
                string[] l_parsedLine = l_line.Split('|');
                // Example: "Ev|Cam|Area|Logic|Pay|255,0,0" gives six fields and a red event
                // colour. A blank line or a field containing '|' changes the count and makes the
                // method return false.
                if (l_parsedLine.Length == 6)  // Verify that there are exactly 6 items
                {
                    string l_EventName = l_parsedLine[0];
                    string l_Camera = l_parsedLine[1];
                    string l_Area = l_parsedLine[2];
                    string l_Logic = l_parsedLine[3];
                    string l_Payload = l_parsedLine[4];
                    //---
                    string[] l_itemRGB = l_parsedLine[5].Split(',');
                    int l_R = int.Parse(l_itemRGB[0]);
                    int l_G = int.Parse(l_itemRGB[1]);
                    int l_B = int.Parse (l_itemRGB[2]);
                    System.Drawing.Color l_color = System.Drawing.Color.FromArgb(l_R, l_G, l_B);

                    DataEvent l_dataEvent = new DataEvent(l_EventName, l_Camera, l_Area, l_Logic, l_Payload, l_color);
                    m_SavedDataEventsList.Add(l_dataEvent);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Reads key=value lines between [BEGIN_DASHBOARD_ELEMENTS] and [END_DASHBOARD_ELEMENTS]
        /// into the display settings. Unlike the list parsers, it never rejects a line. Lines that
        /// are not exactly key=value, and unknown keys, are skipped, and keys that are absent keep
        /// their current values.
        /// </summary>
        private bool ParseDashBoardElements(ArrayList lines)
        {
            int l_index = 0;
            int l_startIndex = -1;
            int l_endIndex = -1;
            ArrayList l_dashBoardElementsList;

            // Find the beginning and the end
            foreach (string l_line in lines)
            {
                if (l_line == "[BEGIN_DASHBOARD_ELEMENTS]")
                {
                    l_startIndex = l_index;
                }
                if (l_line == "[END_DASHBOARD_ELEMENTS]")
                {
                    l_endIndex = l_index;
                }
                l_index += 1;
            }
            if ((l_startIndex == -1) || (l_endIndex == -1))
            {
                return false;
            }

            // Crop the lines that are within the list
            l_dashBoardElementsList = new ArrayList();
            for (int j = l_startIndex + 1; j < l_endIndex; j++)
            {
                l_dashBoardElementsList.Add(lines[j]);
            }

            // Read the key=value pairs of the dashboard elements
            foreach (string l_line in l_dashBoardElementsList)
            {
                // Splits on every '=', so a value containing '=' yields three or more parts and is
                // dropped by the check below. Keys are matched case-sensitively with no trimming,
                // and because matching is by key, the order of lines in the file does not matter.
                string[] l_parsedLine = l_line.Split('=');
                if (l_parsedLine.Length == 2)  // Verify that there are exactly 2 items
                {
                    if (l_parsedLine[0] == "is_auto_refresh")
                    {
                        m_DashAutoRefresh = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "auto_refresh_rate")
                    {
                        m_DashRefreshRate = int.Parse(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "hide_empty_payload")
                    {
                        m_HideEmptyPayload = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "title")
                    {
                        m_Title = l_parsedLine[1];
                    }
                    else if (l_parsedLine[0] == "title_font_size")
                    {
                        m_TitleFontSize = int.Parse(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "text_font_size")
                    {
                        m_TextFontSize = int.Parse(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "text_color")
                    {
                        // Each colour key expects "R,G,B". For example, "text_color=200,200,200"
                        // sets a grey. A parse or range error throws out of ParseProject rather
                        // than returning false.
                        string[] l_itemRGB = l_parsedLine[1].Split(',');
                        int l_R = int.Parse(l_itemRGB[0]);
                        int l_G = int.Parse(l_itemRGB[1]);
                        int l_B = int.Parse(l_itemRGB[2]);
                        m_TextColor = System.Drawing.Color.FromArgb(l_R, l_G, l_B);
                    }
                    else if (l_parsedLine[0] == "background_color")
                    {
                        string[] l_itemRGB = l_parsedLine[1].Split(',');
                        int l_R = int.Parse(l_itemRGB[0]);
                        int l_G = int.Parse(l_itemRGB[1]);
                        int l_B = int.Parse(l_itemRGB[2]);
                        m_BackgroundColor = System.Drawing.Color.FromArgb(l_R, l_G, l_B);
                    }
                    else if (l_parsedLine[0] == "title_color")
                    {
                        string[] l_itemRGB = l_parsedLine[1].Split(',');
                        int l_R = int.Parse(l_itemRGB[0]);
                        int l_G = int.Parse(l_itemRGB[1]);
                        int l_B = int.Parse(l_itemRGB[2]);
                        m_TitleColor = System.Drawing.Color.FromArgb(l_R, l_G, l_B);
                    }
                    else if (l_parsedLine[0] == "plot_background_color")
                    {
                        string[] l_itemRGB = l_parsedLine[1].Split(',');
                        int l_R = int.Parse(l_itemRGB[0]);
                        int l_G = int.Parse(l_itemRGB[1]);
                        int l_B = int.Parse(l_itemRGB[2]);
                        m_PlotBackgroundColor = System.Drawing.Color.FromArgb(l_R, l_G, l_B);
                    }
                    else if (l_parsedLine[0] == "timeline_background_color")
                    {
                        string[] l_itemRGB = l_parsedLine[1].Split(',');
                        int l_R = int.Parse(l_itemRGB[0]);
                        int l_G = int.Parse(l_itemRGB[1]);
                        int l_B = int.Parse(l_itemRGB[2]);
                        m_TimelineBackgroundColor = System.Drawing.Color.FromArgb(l_R, l_G, l_B);
                    }
                    else if (l_parsedLine[0] == "ch_date")
                    {
                        m_ChDate = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "ch_time")
                    {
                        m_ChTime = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "ch_secs")
                    {
                        m_ChSecs = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "num_max_cols")
                    {
                        m_NumMaxCols = int.Parse(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "legend_side")
                    {
                        m_LegendSide = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "legend_down")
                    {
                        m_LegendDown = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "show_plot")
                    {
                        m_ShowPlot = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "show_timeline")
                    {
                        m_ShowTimeline = System.Convert.ToBoolean(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "timeframe")
                    {
                        m_Timeframe = l_parsedLine[1];
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Reads only the "schema" key from the [BEGIN_GENERAL]/[END_GENERAL] section and ignores
        /// other keys. The value is kept as text and not compared against anything.
        /// </summary>
        private bool ParseGeneral(ArrayList lines)
        {
            int l_index = 0;
            int l_startIndex = -1;
            int l_endIndex = -1;
            ArrayList l_generalList;

            // Find the beginning and the end
            foreach (string l_line in lines)
            {
                if (l_line == "[BEGIN_GENERAL]")
                {
                    l_startIndex = l_index;
                }
                if (l_line == "[END_GENERAL]")
                {
                    l_endIndex = l_index;
                }
                l_index += 1;
            }
            if ((l_startIndex == -1) || (l_endIndex == -1))
            {
                return false;
            }

            // Crop the lines that are within the list
            l_generalList = new ArrayList();
            for (int j = l_startIndex + 1; j < l_endIndex; j++)
            {
                l_generalList.Add(lines[j]);
            }

            // Read the key=value pairs of the general section
            foreach (string l_line in l_generalList)
            {
                string[] l_parsedLine = l_line.Split('=');
                if (l_parsedLine.Length == 2)  // Verify that there are exactly 2 items
                {
                    if (l_parsedLine[0] == "schema")
                    {
                        m_Schema = l_parsedLine[1];
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Reads broker connection settings from the [BEGIN_MARKERS]/[END_MARKERS] section. Unknown
        /// keys and lines without '=' are ignored. A missing key leaves that setting at its current
        /// value.
        /// </summary>
        private bool ParseMarkers(ArrayList lines)
        {
            int l_index = 0;
            int l_startIndex = -1;
            int l_endIndex = -1;
            ArrayList l_markersList;

            // Find the beginning and the end
            foreach (string l_line in lines)
            {
                if (l_line == "[BEGIN_MARKERS]")
                {
                    l_startIndex = l_index;
                }
                if (l_line == "[END_MARKERS]")
                {
                    l_endIndex = l_index;
                }
                l_index += 1;
            }
            if ((l_startIndex == -1) || (l_endIndex == -1))
            {
                return false;
            }

            // Crop the lines that are within the list
            l_markersList = new ArrayList();
            for (int j = l_startIndex + 1; j < l_endIndex; j++)
            {
                l_markersList.Add(lines[j]);
            }

            // Read the key=value pairs of the markers section
            foreach (string l_line in l_markersList)
            {
                // Only the first '=' separates the key, so a password or path may contain '='.
                string[] l_parsedLine = l_line.Split(new[] { '=' }, 2);
                if (l_parsedLine.Length == 2)  // Verify that there are exactly 2 items
                {
                    if (l_parsedLine[0] == "mqtt_broker")
                    {
                        m_BrokerIP = l_parsedLine[1];
                    }
                    else if (l_parsedLine[0] == "mqtt_port")
                    {
                        // int.Parse throws on empty or non-numeric text, so "mqtt_port=" with
                        // nothing after it escapes as an exception rather than a false return.
                        m_BrokerPort = int.Parse(l_parsedLine[1]);
                    }
                    else if (l_parsedLine[0] == "mqtt_data_folder")
                    {
                        // The file key "mqtt_data_folder" sets m_MqttDataFile; the two names
                        // differ, and both this parser and SerializeMarkers use that key.
                        m_MqttDataFile = l_parsedLine[1];
                    }
                    else if (l_parsedLine[0] == "mqtt_broker_uid")
                    {
                        m_BrokerUsername = l_parsedLine[1];
                    }
                    else if (l_parsedLine[0] == "mqtt_broker_pwd")
                    {
                        m_BrokerPassword = l_parsedLine[1];
                    }
                }
            }
            return true;
        }

         
        /// <summary>
        /// Loads a saved file into this object. Returns true for an empty file (leaving all
        /// defaults) or when every section parses, and false as soon as one section fails.
        /// File.ReadAllLines throws if the path cannot be read.
        /// </summary>
        public bool ParseProject(string i_filePath)
        {
            // Read the whole file
            string[] allLines = File.ReadAllLines(i_filePath);
            if (allLines.Length == 0)  return true;

            // Copy the lines into an array list
            ArrayList allLinesList = new ArrayList();
            // Each section parser scans this whole list for its own markers, so sections may
            // appear in any order in the file.
            allLinesList.AddRange(allLines);

            // General
            if (!ParseGeneral(allLinesList))
            {
                return false;
            }

            // Markers
            if (!ParseMarkers(allLinesList))
            {
                return false;
            }

            // Camera List
            if (!ParseCameraList(allLinesList))
            {
                return false;
            }

            // Events
            if (!ParseDataEventsList(allLinesList))
            {
                return false;
            }

            //  DashBoard Elements
            if (!ParseDashBoardElements(allLinesList))
            {
                return false;
            }
            return true;
        }
         

        /// <summary>
        /// Produces exactly three lines: the begin marker, "schema=&lt;value&gt;" and the end
        /// marker.
        /// </summary>
        private ArrayList SerializeGeneral()
        {
            ArrayList l_serialization = new ArrayList { "[BEGIN_GENERAL]", "schema=" + m_Schema, "[END_GENERAL]" };
            return l_serialization;
        }


        /// <summary>
        /// Writes one key=value line for every setting ParseDashBoardElements reads. The order here
        /// differs from the parser's key checks, which is harmless because parsing looks up keys by
        /// name.
        /// </summary>
        private ArrayList SerializeDashboardElements()
        {
            ArrayList l_serialization = new ArrayList();

            l_serialization.Add("[BEGIN_DASHBOARD_ELEMENTS]");

            // auto refresh
            l_serialization.Add("is_auto_refresh=" + m_DashAutoRefresh.ToString());

            // auto refresh rate
            l_serialization.Add("auto_refresh_rate=" + m_DashRefreshRate.ToString());

            // Hide empty payload
            l_serialization.Add("hide_empty_payload=" + m_HideEmptyPayload.ToString());

            // Title
            l_serialization.Add("title=" + m_Title);

            // Title font size
            l_serialization.Add("title_font_size=" + m_TitleFontSize.ToString());

            // Text font size
            l_serialization.Add("text_font_size=" + m_TextFontSize.ToString());

            // Text Color
            string l_color = m_TextColor.R.ToString() + "," + m_TextColor.G.ToString() + "," + m_TextColor.B.ToString();
            // Colours are written without alpha. For example, a text colour of (200,200,200)
            // becomes "text_color=200,200,200".
            l_serialization.Add("text_color=" + l_color);

            // Background Color
            l_color = m_BackgroundColor.R.ToString() + "," + m_BackgroundColor.G.ToString() + "," + m_BackgroundColor.B.ToString();
            l_serialization.Add("background_color=" + l_color);

            // PlotBackground Color
            l_color = m_PlotBackgroundColor.R.ToString() + "," + m_PlotBackgroundColor.G.ToString() + "," + m_PlotBackgroundColor.B.ToString();
            l_serialization.Add("plot_background_color=" + l_color);

            // TimelineBackground Color
            l_color = m_TimelineBackgroundColor.R.ToString() + "," + m_TimelineBackgroundColor.G.ToString() + "," + m_TimelineBackgroundColor.B.ToString();
            l_serialization.Add("timeline_background_color=" + l_color);

            // Title Color
            l_color = m_TitleColor.R.ToString() + "," + m_TitleColor.G.ToString() + "," + m_TitleColor.B.ToString();
            l_serialization.Add("title_color=" + l_color);

            // Show Date
            l_serialization.Add("ch_date=" + m_ChDate.ToString());

            // Show Time
            l_serialization.Add("ch_time=" + m_ChTime.ToString());

            // Show Secs
            l_serialization.Add("ch_secs=" + m_ChSecs.ToString());

            // Num max cols
            l_serialization.Add("num_max_cols=" + m_NumMaxCols.ToString());

            // Timeframe
            l_serialization.Add("timeframe=" + m_Timeframe);

            // Legend on the side
            l_serialization.Add("legend_side=" + m_LegendSide.ToString());

            // Legend down
            l_serialization.Add("legend_down=" + m_LegendDown.ToString());

            // Show Plot
            l_serialization.Add("show_plot=" + m_ShowPlot.ToString());

            // Show Timeline
            l_serialization.Add("show_timeline=" + m_ShowTimeline.ToString());

            l_serialization.Add("[END_DASHBOARD_ELEMENTS]");
            return l_serialization;
        }


        /// <summary>
        /// Uses the same keys that ParseMarkers reads. An IP, path or user name containing '='
        /// still round-trips because the parser splits at the first '=' only.
        /// </summary>
        private ArrayList SerializeMarkers()
        {
            ArrayList l_serialization = new ArrayList { "[BEGIN_MARKERS]",
                "mqtt_broker=" + m_BrokerIP, "mqtt_port=" + m_BrokerPort.ToString(),"mqtt_data_folder=" + m_MqttDataFile,
                "mqtt_broker_uid=" + m_BrokerUsername, "mqtt_broker_pwd=" + m_BrokerPassword, "[END_MARKERS]" };
            return l_serialization;
        }


        /// <summary>
        /// Writes each camera as six comma-separated fields, in the order ParseCameraList expects.
        /// An empty list still yields the two marker lines, which parse back into an empty list.
        /// </summary>
        private ArrayList SerializeCameraList()
        {
            ArrayList l_cameraSerialization = new ArrayList();

            // Initiate storing the list
            l_cameraSerialization.Add("[BEGIN_CAMERA_LIST]");

            foreach (Camera l_cam in m_SavedCameraList)
            {

                // The "1"/"0" encoding matches the exact "1" comparison in ParseCameraList.
                string l_collect = (l_cam.collect) ? "1" : "0";
                string l_cameraLine = l_cam.name + "," + l_cam.ip + "," + l_cam.serial + "," + l_collect + "," + l_cam.uid + "," + l_cam.pwd;
                l_cameraSerialization.Add(l_cameraLine);
            }

            // Terminate storing the list
            l_cameraSerialization.Add("[END_CAMERA_LIST]");

            return l_cameraSerialization;
        }

        /// <summary>
        /// Writes each event as five text fields and an "R,G,B" colour, joined by '|', in the order
        /// ParseDataEventsList reads them.
        /// </summary>
        private ArrayList SerializeDataEventsList()
        {
            ArrayList l_EventSerialization = new ArrayList();

            // Initiate storing the list
            l_EventSerialization.Add("[BEGIN_DATA_EVENTS_LIST]");

            foreach (DataEvent l_dataEvent in m_SavedDataEventsList)
            {

                string l_colorName = l_dataEvent.m_Color.R.ToString() + "," +
                    l_dataEvent.m_Color.G.ToString() + "," + l_dataEvent.m_Color.B.ToString();

                string l_SerializedEvent = l_dataEvent.m_EventName + "|" + l_dataEvent.m_CameraName + "|" +
                    l_dataEvent.m_Area + "|" + l_dataEvent.m_Logic + "|" + l_dataEvent.m_Payload + "|" + l_colorName;
                l_EventSerialization.Add (l_SerializedEvent);
            }

            // Terminate storing the list
            l_EventSerialization.Add("[END_DATA_EVENTS_LIST]");

            return l_EventSerialization;
        }


        /// <summary>
        /// Builds the full file contents as a list of lines, one string per line, in the order
        /// General, Markers, Camera list, Data events, Dashboard elements. The result is returned,
        /// not written to disk.
        /// </summary>
        public ArrayList SerializeProject()
        {
            ArrayList l_serialization = new ArrayList();

            // General data
            ArrayList l_generalProject = SerializeGeneral();
            if (l_generalProject.Count == 0) return l_serialization;

            // Markers Params
            ArrayList l_markerParams = SerializeMarkers();
            if (l_markerParams.Count == 0) return l_serialization;

            // Camera List
            ArrayList l_serializedCameraList = SerializeCameraList();
            if (l_serializedCameraList.Count == 0) return l_serialization;

            // DataEvents List
            ArrayList l_serializedDataEventsList = SerializeDataEventsList();

            // DashBoard Elements
            ArrayList l_serializedDashboardList = SerializeDashboardElements();

            // The sections are concatenated only after all of them are built, so the returned list
            // is either empty or complete.
            l_serialization.AddRange(l_generalProject);
            l_serialization.AddRange(l_markerParams);
            l_serialization.AddRange(l_serializedCameraList);
            l_serialization.AddRange(l_serializedDataEventsList);
            l_serialization.AddRange(l_serializedDashboardList);

            return l_serialization;
        }
    }
}
