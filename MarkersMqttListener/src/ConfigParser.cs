/*
 * Reads and writes a sectioned text project file, keeping its settings in public properties that
 * start at the constructor defaults. ParseProject loads every line and hands the same list to one
 * parser per section: general, markers, camera list, data events and dashboard elements. Each
 * parser finds its BEGIN/END marker lines, takes the lines between them, and then either builds
 * Camera and DataEvent objects or assigns key=value settings. SerializeProject does the reverse,
 * emitting the five sections in that order as lines for a caller to write out. The lookups by
 * camera serial or name search the list that ParseCameraList fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace MarkersDashboard
{
    public class ConfigParser
    {

        /// <summary>
        /// Holds Camera objects. ParseCameraList replaces the whole list on each parse, and
        /// SerializeCameraList writes the cameras back in list order.
        /// </summary>
        public ArrayList m_SavedCameraList { get; set; }

        /// <summary>
        /// Holds DataEvent objects. ParseDataEventsList replaces the whole list on each parse, and
        /// SerializeDataEventsList writes the events back in list order.
        /// </summary>
        public ArrayList m_SavedDataEventsList { get; set; }

        /// <summary>
        /// Kept as the raw text after "schema=" in the general section and never checked. It
        /// defaults to "1".
        /// </summary>
        public string m_Schema { get; set; }

        /// <summary>
        /// Set from the mqtt_data_folder key in the markers section and written back under that
        /// same key. The default is a single file path.
        /// </summary>
        public string m_MqttDataFile { get; set; }


        // MQTT broker parameters
        public string m_BrokerIP { get; set; }
        /// <summary>
        /// Stays 0 until the markers section supplies mqtt_port. That value is read with int.Parse,
        /// so non-numeric text throws.
        /// </summary>
        public int m_BrokerPort { get; set; }
        public string m_BrokerUsername { get; set; }
        public string m_BrokerPassword { get; set; }




        // Dashboard Parameters
        public bool m_DashAutoRefresh { get; set; }
        public int m_DashRefreshRate { get; set; }
        public bool m_HideEmptyPayload { get; set; }
        public string m_Title { get; set; }
        public int m_TitleFontSize { get; set; }
        public int m_TextFontSize { get; set; }
        /// <summary>
        /// Only the R, G and B components are saved. A reloaded color is therefore rebuilt with
        /// alpha 255.
        /// </summary>
        public Color m_TextColor { get; set; }
        public Color m_BackgroundColor { get; set; }
        public Color m_TitleColor { get; set; }
        public Color m_PlotBackgroundColor { get; set; }
        public Color m_TimelineBackgroundColor { get; set; }

        public bool m_ChDate {get;set;}
        public bool m_ChTime { get; set; }
        public bool m_ChSecs { get; set; }
        public int m_NumMaxCols { get; set; }

        public bool m_LegendSide { get; set; }
        public bool m_LegendDown { get; set; }
        public bool m_ShowPlot { get; set; }
        public bool m_ShowTimeline { get; set; }

        /// <summary>
        /// Stored as free text with no check against a fixed set of values.
        /// </summary>
        public string m_Timeframe { get; set; }




        /// <summary>
        /// These defaults stay in effect for every property when the file is empty, and for any
        /// dashboard key the file leaves out, because the parsers only overwrite keys they find.
        /// </summary>
        public ConfigParser()
        {
            m_SavedCameraList = new ArrayList();

            m_SavedDataEventsList = new ArrayList();

            m_Schema = "1";

            m_MqttDataFile = @"D:\MqttData.txt";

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
            m_TextColor = Color.LightGray;
            m_BackgroundColor = Color.FromArgb(0, 48, 73);
            m_PlotBackgroundColor = Color.FromArgb(0, 48, 73);
            m_TimelineBackgroundColor = Color.FromArgb(31, 31, 31);
            m_TitleColor = Color.White;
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

        /// <summary>
        /// Scans the list in order and returns the first camera whose serial equals i_Serial
        /// exactly, with a case-sensitive comparison. With duplicate serials the earlier entry
        /// wins, and it returns null when nothing matches.
        /// </summary>
        public Camera GetCameraBySerial(string i_Serial)
        {
            foreach (Camera camera in m_SavedCameraList)
            {
                if (camera.serial == i_Serial)
                {
                    return camera;
                }
            }
            return null;
        }

        /// <summary>
        /// Behaves the same as GetCameraBySerial but compares the name field. It returns the first
        /// exact match, or null.
        /// </summary>
        public Camera GetCameraByName(string i_Name)
        {
            foreach (Camera camera in m_SavedCameraList)
            {
                if (camera.name == i_Name)
                {
                    return camera;
                }
            }
            return null;
        }
       
        private bool ParseCameraList(ArrayList lines)
        {
            int pos = 0;
            int startPos= -1;
            int endPos = -1;
            foreach (string line in lines)
            {

                // Check if the line contains the start and end position of the camera list
                if (line == "[BEGIN_CAMERA_LIST]")
                {
                    // Each later match overwrites the earlier one, so the last BEGIN and the last
                    // END marker are used. Matching is exact, so a marker with extra spaces is not
                    // found.
                    startPos = pos;
                }
                if (line == "[END_CAMERA_LIST]")
                {
                    endPos = pos;
                }
                pos++;

            }
            // A missing section fails the parse, and ParseProject stops at that point.
            if (startPos == -1 || endPos == -1)
            {
                return false;
            }

            // For lines ["[BEGIN_CAMERA_LIST]","a","[END_CAMERA_LIST]"], startPos is 0 and endPos
            // is 2, so only index 1 is copied. If END comes before BEGIN, the loop runs zero times
            // and the list stays empty.
            var cameraList = new ArrayList();
            // Collect the lines between the start and end markers
            for(int i = startPos + 1; i < endPos; i++)
            {
                cameraList.Add(lines[i]);
            }

            // Split each line by commas, instantiate a Camera object and populate its fields
            m_SavedCameraList = new ArrayList();
            foreach (string cameraLine in cameraList)
            {
                // The split uses every comma. A field containing a comma therefore gives more than
                // six parts, and an empty line gives one part; either case fails the parse.
                string[] cameraFields = cameraLine.Split(',');
                if (cameraFields.Length == 6)
                {
                    // Only the exact text "1" means true, which matches the 1/0 form that
                    // SerializeCameraList writes.
                    bool isCollect = cameraFields[3] == "1";
                    Camera camera = new Camera(
                        cameraFields[0],
                        cameraFields[1],
                        cameraFields[2],
                        isCollect,
                        cameraFields[4],
                        cameraFields[5]
                        );
                    m_SavedCameraList.Add(camera);
                }
                else
                {
                    // Cameras parsed before the bad line stay in m_SavedCameraList when this
                    // returns.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when a marker is missing or a line does not have exactly six '|'-separated
        /// fields. The last field is an R,G,B triple, so "Door|Cam1|Zone A|gt|5|255,0,0" becomes an
        /// event colored FromArgb(255,0,0).
        /// </summary>
        private bool ParseDataEventsList(ArrayList lines)
        {
            int pos = 0;
            int startPos = -1;
            int endPos = -1;
            foreach (string line in lines)
            {

                // Check if the line contains the start and end position of the data events list
                if (line == "[BEGIN_DATA_EVENTS_LIST]")
                {
                    startPos = pos;
                }
                if (line == "[END_DATA_EVENTS_LIST]")
                {
                    endPos = pos;
                }
                pos++;

            }
            if (startPos == -1 || endPos == -1)
            {
                return false;
            }

            ArrayList dataEventsList = new ArrayList();
            // Collect the lines between the start and end markers
            for (int i = startPos + 1; i < endPos; i++)
            {
                dataEventsList.Add(lines[i]);
            }


            m_SavedDataEventsList = new ArrayList();
            foreach (string dataEventLine in dataEventsList)
            {
                // A payload or name containing '|' adds fields, and the line then fails the length
                // check.
                string[] dataEventFields = dataEventLine.Split('|');
                if (dataEventFields.Length == 6)
                {
                    string eventName = dataEventFields[0];
                    string cameraName = dataEventFields[1];
                    string area = dataEventFields[2];
                    string logic = dataEventFields[3]; 
                    string payload = dataEventFields[4];

                    // Text that is not a number makes int.Parse throw. Fewer than three parts
                    // cause an index exception, and a value outside 0–255 makes Color.FromArgb
                    // throw. None of these is caught here or in ParseProject.
                    string [] colorFields = dataEventFields[5].Split(',');

                    int rValue = int.Parse(colorFields[0]);
                    int gValue = int.Parse(colorFields[1]);
                    int bValue = int.Parse(colorFields[2]);
                    Color color = Color.FromArgb(rValue, gValue, bValue);

                    DataEvent dataEvent = new DataEvent(
                        eventName,
                        cameraName,
                        area,
                        logic,
                        payload,
                        color
                        );
                    m_SavedDataEventsList.Add(dataEvent);
                }
                else
                {
                    // Events parsed before the bad line remain in m_SavedDataEventsList.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails only when a marker is missing. Lines between the markers that do not split into
        /// exactly two parts are ignored, and so are unknown keys; matched keys overwrite the
        /// current property. A repeated key keeps its last value.
        /// </summary>
        private bool ParseDashBoardElements(ArrayList lines)
        {
            int pos = 0;
            int startPos = -1;
            int endPos = -1;
            foreach (string line in lines)
            {

                // Check if the line contains the start and end position of the dashboard elements
                if (line == "[BEGIN_DASHBOARD_ELEMENTS]")
                {
                    startPos = pos;
                }
                if (line == "[END_DASHBOARD_ELEMENTS]")
                {
                    endPos = pos;
                }
                pos++;

            }
            if (startPos == -1 || endPos == -1)
            {
                return false;
            }

            ArrayList dashboardElementsList = new ArrayList();
            // Collect the lines between the start and end markers
            for (int i = startPos + 1; i < endPos; i++)
            {
                dashboardElementsList.Add(lines[i]);
            }

            foreach (string dashElement in dashboardElementsList)
            {
                // The split uses every '='. A value such as a title containing '=' therefore gives
                // three or more parts and is skipped, leaving the earlier value in place.
                string[] dashElementText = dashElement.Split('=');

                if (dashElementText.Length == 2)
                {
                    if(dashElementText[0]== "is_auto_refresh")
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any case, which is what
                        // bool.ToString writes when serializing. Any other text throws a
                        // FormatException.
                        m_DashAutoRefresh =  Convert.ToBoolean(dashElementText[1]);
                    }else if(dashElementText[0] == "auto_refresh_rate")
                    {
                        m_DashRefreshRate = int.Parse(dashElementText[1]);
                    }
                    else if (dashElementText[0] == "hide_empty_payload")
                    {
                        m_HideEmptyPayload = Convert.ToBoolean(dashElementText[1]);
                    }
                    else if (dashElementText[0] == "title")
                    {
                        m_Title = dashElementText[1];
                    }
                    else if (dashElementText[0] == "title_font_size")
                    {
                        m_TitleFontSize = int.Parse(dashElementText[1]);
                    }
                    else if (dashElementText[0] == "text_font_size")
                    {
                        m_TextFontSize = int.Parse(dashElementText[1]);
                    }
                    else if (dashElementText[0] == "text_color")
                    {
                        // "0,48,73" gives FromArgb(0,48,73) with alpha 255. The same parsing rules
                        // and exceptions apply as for data event colors.
                        string[] colorFields = dashElementText[1].Split(',');

                        int rValue = int.Parse(colorFields[0]);
                        int gValue = int.Parse(colorFields[1]);
                        int bValue = int.Parse(colorFields[2]);

                        m_TextColor = Color.FromArgb(rValue, gValue, bValue);

                    }
                    else if (dashElementText[0] == "background_color")
                    {
                        string[] colorFields = dashElementText[1].Split(',');

                        int rValue = int.Parse(colorFields[0]);
                        int gValue = int.Parse(colorFields[1]);
                        int bValue = int.Parse(colorFields[2]);

                        m_BackgroundColor = Color.FromArgb(rValue, gValue, bValue);
                    }
                    else if (dashElementText[0] == "title_color")
                    {
                        string[] colorFields = dashElementText[1].Split(',');

                        int rValue = int.Parse(colorFields[0]);
                        int gValue = int.Parse(colorFields[1]);
                        int bValue = int.Parse(colorFields[2]);

                        m_TitleColor = Color.FromArgb(rValue, gValue, bValue);
                    }
                    else if (dashElementText[0] == "plot_background_color")
                    {
                        string[] colorFields = dashElementText[1].Split(',');

                        int rValue = int.Parse(colorFields[0]);
                        int gValue = int.Parse(colorFields[1]);
                        int bValue = int.Parse(colorFields[2]);

                        m_PlotBackgroundColor = Color.FromArgb(rValue, gValue, bValue);
                    }
                    else if (dashElementText[0] == "timeline_background_color")
                    {
                        string[] colorFields = dashElementText[1].Split(',');

                        int rValue = int.Parse(colorFields[0]);
                        int gValue = int.Parse(colorFields[1]);
                        int bValue = int.Parse(colorFields[2]);

                        m_TimelineBackgroundColor = Color.FromArgb(rValue, gValue, bValue);
                    }
                    else if(dashElementText[0] == "ch_date")
                    {
                        m_ChDate = Convert.ToBoolean(dashElementText[1]);

                    } else if(dashElementText[0] == "ch_time")
                    {
                        m_ChTime = Convert.ToBoolean(dashElementText[1]);
                    }else if(dashElementText[0]=="ch_secs")
                    {
                        m_ChSecs = Convert.ToBoolean(dashElementText[1]);

                    } else if(dashElementText[0]=="num_max_cols")
                    {
                        m_NumMaxCols = int.Parse(dashElementText[1]);
                    }else if(dashElementText[0] == "legend_side")
                    {
                        m_LegendSide = Convert.ToBoolean(dashElementText[1]);
                    } else if(dashElementText[0] == "legend_down")
                    {
                        m_LegendDown = Convert.ToBoolean(dashElementText[1]);
                    }
                    else if(dashElementText[0] == "show_plot")
                    {
                        m_ShowPlot = Convert.ToBoolean(dashElementText[1]);
                    } else if(dashElementText[0] == "show_timeline")
                    {
                        m_ShowTimeline = Convert.ToBoolean(dashElementText[1]);
                    }
                    else if(dashElementText[0] == "timeframe")
                    {
                        m_Timeframe = dashElementText[1];
                    }
                 }
            }

            return true;
        }

        /// <summary>
        /// Requires both general markers, even with nothing between them. Only the schema key is
        /// read, and its value is taken as-is.
        /// </summary>
        private bool ParseGeneral(ArrayList lines)
        {
            
            
            int pos = 0;
            int startPos = -1;
            int endPos = -1;
            foreach (string line in lines)
            {

                // Check if the line contains the start and end position of the general section
                if (line == "[BEGIN_GENERAL]")
                {
                    startPos = pos;
                }
                if (line == "[END_GENERAL]")
                {
                    endPos = pos;
                }
                pos++;

            }
            if (startPos == -1 || endPos == -1)
            {
                return false;
            }

            var generalList = new ArrayList();
            // Collect the lines between the start and end markers
            for (int i = startPos + 1; i < endPos; i++)
            {
                generalList.Add(lines[i]);
            }

            // Read the key=value settings            
            foreach (string generalLine in generalList)
            {
                string[] generalFields = generalLine.Split('=');

                if (generalFields.Length == 2)
                {
                    // Lines with a different key, or without exactly one '=', leave m_Schema
                    // unchanged.
                    if(generalFields[0] == "schema")
                    {
                        m_Schema = generalFields[1];
                    }

                }
            }

            
            return true;
        }

        /// <summary>
        /// Requires both markers and reads the broker, port, data file and credential keys. Unknown
        /// keys are ignored, and a missing key keeps its constructor default.
        /// </summary>
        private bool ParseMarkers(ArrayList lines)
        {
            int pos = 0;
            int startPos = -1;
            int endPos = -1;
            foreach (string line in lines)
            {

                // Check if the line contains the start and end position of the markers section
                if (line == "[BEGIN_MARKERS]")
                {
                    startPos = pos;
                }
                if (line == "[END_MARKERS]")
                {
                    endPos = pos;
                }
                pos++;

            }
            if (startPos == -1 || endPos == -1)
            {
                return false;
            }

            var markerList = new ArrayList();
            // Collect the lines between the start and end markers
            for (int i = startPos + 1; i < endPos; i++)
            {
                markerList.Add(lines[i]);
            }

            // Read the key=value settings            
            foreach (string markerLine in markerList)
            {
                // Only the first '=' separates the key, so a password or path may contain '='.
                string[] markerFields = markerLine.Split(new[] { '=' }, 2);

                if (markerFields.Length == 2)
                {

                    if (markerFields[0] == "mqtt_broker")
                    {
                        m_BrokerIP = markerFields[1];
                    }else if(markerFields[0]== "mqtt_port")
                    {
                        // A non-numeric port throws here, and the exception leaves ParseProject
                        // uncaught.
                        m_BrokerPort = int.Parse(markerFields[1]);
                    }
                    else if (markerFields[0] == "mqtt_data_folder")
                    {
                        // The value is stored unchanged, and SerializeMarkers writes it back under
                        // this same key.
                        m_MqttDataFile = markerFields[1];
                    }
                    else if (markerFields[0] == "mqtt_broker_uid")
                    {
                        m_BrokerUsername = markerFields[1];
                    }
                    else if (markerFields[0] == "mqtt_broker_pwd")
                    {
                        m_BrokerPassword = markerFields[1];
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when all five sections parse, or when the file has no lines.
        /// File.ReadAllLines strips line endings, so marker lines compare without trailing CR or
        /// LF; a missing file makes it throw.
        /// </summary>
        public bool ParseProject(string i_filePath)
        {
            // Read all the lines in the text file
            string[] lines = File.ReadAllLines(i_filePath);

            // An empty file is accepted, and every property keeps its constructor default.
            if(lines.Length == 0)
            {
                return true;
            }

            // Create a list to store the lines to parse
            ArrayList parsedData = new ArrayList();
            parsedData.AddRange(lines);

            // Every section is required, and the parse stops at the first failure. Properties set
            // by sections that already parsed keep their new values. Each section is located by
            // its own markers, so the order of sections inside the file does not matter.
            if (!ParseGeneral(parsedData))
            {
                return false;
            }

            if (!ParseMarkers(parsedData))
            {
                return false;
            }


            if (!ParseCameraList(parsedData))
            {
                return false;
            }

            if (!ParseDataEventsList(parsedData))
            {
                return false;
            }

            if (!ParseDashBoardElements(parsedData))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Always returns three lines: the two markers around the schema line.
        /// </summary>
        private ArrayList SerializeGeneral()
        {

            var lines = new ArrayList
            {
                "[BEGIN_GENERAL]",
                "schema="+m_Schema,
                "[END_GENERAL]"
            };

            return lines;
        }

        /// <summary>
        /// Writes each property as key=value between the markers. Booleans come out as "True" or
        /// "False", and colors as R,G,B. A title containing '=' is written as-is but is skipped on
        /// the next parse.
        /// </summary>
        private ArrayList SerializeDashboardElements()
        {
            var lines = new ArrayList();

            lines.Add("[BEGIN_DASHBOARD_ELEMENTS]");
            lines.Add ("is_auto_refresh="+m_DashAutoRefresh.ToString());
            lines.Add("auto_refresh_rate="+ m_DashRefreshRate.ToString());
            lines.Add("hide_empty_payload="+ m_HideEmptyPayload.ToString());
            lines.Add("title="+ m_Title);
            lines.Add("title_font_size="+ m_TitleFontSize.ToString());
            lines.Add("text_font_size="+m_TextFontSize.ToString());
            // Alpha is not written, so a translucent color comes back opaque after a save and
            // reload.
            lines.Add("text_color="+ m_TextColor.R.ToString() + "," + m_TextColor.G.ToString() + "," + m_TextColor.B.ToString() );
            lines.Add("background_color="+m_BackgroundColor.R.ToString() + "," + m_BackgroundColor.G.ToString() + "," + m_BackgroundColor.B.ToString());
            lines.Add("plot_background_color=" + m_PlotBackgroundColor.R.ToString() + "," + m_PlotBackgroundColor.G.ToString() + "," + m_PlotBackgroundColor.B.ToString());
            lines.Add("timeline_background_color=" + m_TimelineBackgroundColor.R.ToString() + "," + m_TimelineBackgroundColor.G.ToString() + "," + m_TimelineBackgroundColor.B.ToString());
            
            lines.Add("title_color="+ m_TitleColor.R.ToString() + "," + m_TitleColor.G.ToString() + "," + m_TitleColor.B.ToString());
            lines.Add("ch_date="+ m_ChDate.ToString());
            lines.Add("ch_time=" + m_ChTime.ToString());
            lines.Add("ch_secs=" + m_ChSecs.ToString());
            lines.Add("num_max_cols=" + m_NumMaxCols.ToString());
            // The key order here differs from the parse branches, which is harmless because
            // ParseDashBoardElements matches each line by key name.
            lines.Add("timeframe=" + m_Timeframe);

            lines.Add("legend_side=" + m_LegendSide.ToString());
            lines.Add("legend_down=" + m_LegendDown.ToString());
            lines.Add("show_plot=" + m_ShowPlot.ToString());
            lines.Add("show_timeline=" + m_ShowTimeline.ToString());

            lines.Add("[END_DASHBOARD_ELEMENTS]");

            return lines;
        }
        /// <summary>
        /// Values are written unchanged. ParseMarkers splits only at the first '=', so values
        /// containing '=' survive a save and reload.
        /// </summary>
        private ArrayList SerializeMarkers()
        {
            var lines = new ArrayList
            {
                "[BEGIN_MARKERS]",
                "mqtt_broker=" + m_BrokerIP,
                "mqtt_port=" + m_BrokerPort.ToString(),
                "mqtt_data_folder="+m_MqttDataFile,
                "mqtt_broker_uid="+ m_BrokerUsername,
                "mqtt_broker_pwd="+m_BrokerPassword,
                "[END_MARKERS]"
            };

            return lines;
        }

        /// <summary>
        /// With no cameras, only the two marker lines are produced. ParseCameraList accepts that
        /// and yields an empty list.
        /// </summary>
        private ArrayList SerializeCameraList()
        {
            var lines = new ArrayList();

            // Add the start line
            lines.Add("[BEGIN_CAMERA_LIST]");

            // Iterate over the camera list and serialize each camera
            foreach (Camera camera in m_SavedCameraList)
            {
                // Written as 1/0 because ParseCameraList treats only "1" as true.
                string collectStr = camera.collect ? "1" : "0";
                string cameraLine = camera.name + "," + camera.ip + "," + camera.serial + "," + collectStr + "," + camera.uid + "," + camera.pwd;
                lines.Add(cameraLine);
            }

            // Add the end line
            lines.Add("[END_CAMERA_LIST]");

            return lines;

        }

        private ArrayList SerializeDataEventsList()
        {
            var lines = new ArrayList();

            // Add the start line
            lines.Add("[BEGIN_DATA_EVENTS_LIST]");

            // Iterate over the data events list and serialize each event
            foreach (DataEvent dataEvent in m_SavedDataEventsList)
            {
                // Alpha is dropped here as well, so the triple matches the three parts
                // ParseDataEventsList reads.
                string colorStr = dataEvent.m_Color.R.ToString() + "," + dataEvent.m_Color.G.ToString() + "," + dataEvent.m_Color.B.ToString();
                
                string eventLine = dataEvent.m_EventName + "|" +
                    dataEvent.m_CameraName + "|" +
                    dataEvent.m_Area + "|" +
                    dataEvent.m_Logic + "|" +
                    dataEvent.m_Payload + "|" +
                    colorStr;

                lines.Add(eventLine);
            }

            // Add the end line
            lines.Add("[END_DATA_EVENTS_LIST]");

            return lines;

        }

        /// <summary>
        /// Returns a flat list of lines in general, markers, camera list, data events and dashboard
        /// order, which ParseProject can read back. An empty result means one of the checked
        /// sections came back empty, and nothing from any section is included then.
        /// </summary>
        public ArrayList SerializeProject()
        {
            var lines = new ArrayList();

            var generalLines = SerializeGeneral();
            // Check if the serialized value is an empty array list
            if (generalLines.Count == 0)
            {
                return lines;
            }
            var markersLines = SerializeMarkers();

            // Check if the serialized value is an empty array list, if it is, return an empty array list
            if (markersLines.Count == 0)
            {
                return lines;
            }

            var cameraLines = SerializeCameraList();

            // Check if the serialized value is an empty array list, if it is, return an empty array list
            if (cameraLines.Count == 0)
            {
                return lines;
            }
            // If the serialized value is not an empty array list, add it to the list of lines
            // and serialize the rest of the data
            var dataEventsLines = SerializeDataEventsList();

            var dashboardLines = SerializeDashboardElements();

            // Add the lines of the serialized data to the list of lines
            lines.AddRange(generalLines);
            lines.AddRange(markersLines);
            lines.AddRange(cameraLines);
            lines.AddRange(dataEventsLines);
            lines.AddRange(dashboardLines);

            // Return the list of lines
            return lines;
        }

    }
}
