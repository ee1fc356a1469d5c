/*
 * Draws a timeline in the DataGridView named "Grid", which sits in the second panel of the
 * dashboard's "MainSplit" control. Each column stands for one message from the filtered MQTT list,
 * and each row stands for one saved data event. A cell takes the event's colour from a matching
 * message up to the column just before the next message from the same camera. Init clears the grid
 * and applies styles through SetupDataGridView, SetupColumns builds the columns for the current
 * message window, and PlotData then fills the rows against those columns. Pan picks that window
 * and stores it through SetFirstAndLastPlotColumnIndexes. Column names hold raw timestamps and act
 * as lookup keys for painting and panning.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;


namespace MarkersDashboard
{
    /// <summary>
    /// Keeps the window of plotted messages as inclusive indexes into the filtered message list and
    /// reaches every control by name through the dashboard.
    /// </summary>
    internal class Plotter
    {
        // fields
        DashboardForm m_dashboard;

        public int m_rows { get; set; }
        int m_columns = 5;

        /// <summary>
        /// Inclusive index of the message shown in the leftmost column. It is set only through
        /// SetFirstAndLastPlotColumnIndexes.
        /// </summary>
        int m_firstMsgToPlot;
        /// <summary>
        /// Inclusive index of the message shown in the rightmost column, so the window holds
        /// m_lastMsgToPlot - m_firstMsgToPlot + 1 columns.
        /// </summary>
        int m_lastMsgToPlot;
        /// <summary>
        /// Last pan command applied. IsAtStart and IsAtEnd read it.
        /// </summary>
        PlotPanFactor m_panFactor;

        private Panel buttonPanel = new Panel(); // Panel for the buttons
        private Button addNewRowButton = new Button(); // Button to add a new row
        private Button deleteRowButton = new Button(); // Button to delete the selected row


        //--------------------------
        public Plotter(DashboardForm i_dashboard)
        {
            m_dashboard = i_dashboard;
            m_rows = 0;
            // With both bounds at 0, a SetupColumns call before any Pan builds a single column for
            // message 0.
            m_firstMsgToPlot = 0;
            m_lastMsgToPlot = 0;
            // Starting at end makes IsAtEnd true before any pan has run.
            m_panFactor = PlotPanFactor.end;

        }

        //--------------------------
        public void Init()
        {
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var grid = mainSplit.Panel2.Controls["Grid"] as DataGridView;

            // A Grid control that is missing or of another type gives null from the as-cast and is
            // reported as InvalidOperationException.
            if (grid == null)
            {
                throw new InvalidOperationException("Grid control not found in the dashboard.");
            }

            // The grid stays without columns until SetupColumns runs.
            grid.Columns.Clear();

            // Sets the colours and creates the header fonts that SetupColumns later replaces.
            SetupDataGridView();
        }


        //--------------------------
        public void SetupColumns()
        {
            // adjust columns to layout
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var panel = mainSplit.Panel2;
            var grid = panel.Controls["Grid"] as DataGridView;

            ConfigParser mcp = m_dashboard.m_configParser;
            Data mdtc = m_dashboard.m_data;
            Common mc = m_dashboard.m_common;
            
            int numColumns = mcp.m_NumMaxCols;
            int maxColNameWidth = 0;
            string columnWidestName = "";

            // Released when the method returns, early or not.
            using Graphics g = grid.CreateGraphics();

            // Starts at the configured size and is used to measure header text. It becomes the new
            // header font, so it is disposed on the early return below, where it never reaches the
            // grid.
            Font font = new Font("Arial", mcp.m_TextFontSize);

            grid.Columns.Clear();

            // An empty list leaves the grid without columns, and the count label is not updated.
            if (mdtc.m_filteredMqttJsonList.Count == 0)
            {
                font.Dispose();
                return;
            }

            // The window is inclusive, so bounds 5..9 give five columns in list order.
            for (int col = m_firstMsgToPlot; col <= m_lastMsgToPlot; col++)
            { 
                MqttJson mj = mdtc.m_filteredMqttJsonList[col];
                string payload = mj.message.data.payload;
                string serial = mj.message.source.serial;
                Camera camera = mcp.GetCameraBySerial(serial);
                string dateString = mc.TimestampUTCMillisToLocalFullString(mj.timestamp); // human readable  date string

                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                // The raw millisecond timestamp string is the column key.
                // FindColumnIndexByTimestampMillis and Pan match it exactly against message
                // timestamps.
                column.Name = mj.timestamp;
                column.HeaderText = mc.TimestampMillisToColumnHeader(mj.timestamp, mcp); // hh:mm:ss
                column.ToolTipText = "Timestamp: " + mj.timestamp + "\nDate: " + dateString + "\nCamera: " + camera.name + "\nPayload: " + payload;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                grid.Columns.Add(column);

                string columnName = column.HeaderText;
                // Records the widest header text and its width so the shrink loop below only has
                // to re-measure that one string.
                SizeF stringSize = g.MeasureString(columnName, font);

                if (stringSize.Width > maxColNameWidth)
                {
                    maxColNameWidth = (int) stringSize.Width;
                    columnWidestName = columnName;
                }
            } // loop all camera messages

            // hide header in case there are no names for columns
            if (mcp.m_ChDate || mcp.m_ChTime || mcp.m_ChSecs)
            {
                grid.ColumnHeadersVisible = true;
            }
            else
            {
                grid.ColumnHeadersVisible = false;
            }

            // auto size row height and header texts

            int w = grid.Columns[0].Width;
            // fs is the font size in points and counts down from the configured size.
            int fs = mcp.m_TextFontSize;

            // Shrinks the header font one point at a time until the widest header fits in 80% of
            // the first column's width. For example, with a width of 100 the limit is 80, so a
            // 95-pixel header at 10 pt is re-measured at 9, 8 and so on.
            while (maxColNameWidth > (int) (w * 0.8))
            { 
                // Three points is the floor, so a header can stay wider than the limit.
                if (fs == 3)
                    break;
                
                // Each rejected font is disposed before the next one is made, so only the final
                // font survives.
                font.Dispose();
                font = new Font("Arial", --fs);
                maxColNameWidth = (int) g.MeasureString(columnWidestName, font).Width;
            }

            // The header font that this one replaces was made here or in SetupDataGridView, and
            // nothing else holds it.
            Font oldHeaderFont = grid.ColumnHeadersDefaultCellStyle.Font;
            grid.ColumnHeadersDefaultCellStyle.Font = font;
            // The old font is disposed only after the new one is assigned, so the grid never holds
            // a disposed font.
            oldHeaderFont.Dispose();
            // The label may be absent from the panel, which is why it is checked for null before
            // use.
            Label label = panel.Controls["label_count"] as Label;
            string s;
            // When zoomed, the text shows 1-based bounds, so window 0..9 of 25 messages reads
            // "1-10 out of 25".
            if (IsZoomed())
            {
                s = "Plot messages:   " + (m_firstMsgToPlot + 1).ToString() + "-" + (m_lastMsgToPlot + 1).ToString() +
                    " out of " + mdtc.m_filteredMqttJsonList.Count.ToString();
            }
            else
            {
                s = "Plot messages:   " + mdtc.m_filteredMqttJsonList.Count.ToString();
            }

            if (label != null)
            {
                label.Text = s;
                // Centres the label horizontally in the panel.
                label.Left = (panel.Width / 2) - (label.Width / 2);
                label.Refresh();
            }
        } // SetupColumns


        //--------------------------
        public void SetupDataGridView()
        {
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var panel = mainSplit.Panel2;
            var grid = panel.Controls["Grid"] as DataGridView;

            ConfigParser mcp = m_dashboard.m_configParser;
            Data mdtc = m_dashboard.m_data;
            Common mc = m_dashboard.m_common;

            // Row headers carry the event names as a legend, shown only when m_LegendSide is set.
            grid.RowHeadersVisible = mcp.m_LegendSide;

            grid.ColumnHeadersDefaultCellStyle.BackColor = mcp.m_PlotBackgroundColor;
            grid.ColumnHeadersDefaultCellStyle.ForeColor = mcp.m_TextColor;
            grid.RowHeadersDefaultCellStyle.BackColor = mcp.m_PlotBackgroundColor;
            grid.RowHeadersDefaultCellStyle.ForeColor = mcp.m_TextColor;
            grid.DefaultCellStyle.BackColor = mcp.m_PlotBackgroundColor;

            Font font = new Font("Arial", mcp.m_TextFontSize);
            // Row headers get a bold copy of the font. The plain font goes to the column headers,
            // and SetupColumns later disposes and replaces it.
            grid.RowHeadersDefaultCellStyle.Font = new Font(font, FontStyle.Bold);
            grid.ColumnHeadersDefaultCellStyle.Font = font;
            

        } // SetupDataGridView


        //--------------------------
        public void PlotData()
        {
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var panel = mainSplit.Panel2;
            var grid = panel.Controls["Grid"] as DataGridView;

            ConfigParser mcp = m_dashboard.m_configParser;
            Data mdtc = m_dashboard.m_data;
            Common mc = m_dashboard.m_common;

            // One candidate row per saved data event, in configuration order.
            int numRows = mcp.m_SavedDataEventsList.Count;
            bool hideEmptyPayload = mcp.m_HideEmptyPayload;

            int actualRowsCount = 0;

            // Without columns there is no window to paint, and the list lookups below would have
            // nothing to index.
            if (grid.ColumnCount == 0)
            {
                return;
            }

            grid.Rows.Clear();

            // The window bounds as numbers, used below to clip each message's painted span.
            long firstMsgToPlotAbsoluteTimestamp = Convert.ToInt64(mdtc.m_filteredMqttJsonList[m_firstMsgToPlot].timestamp);
            long lastMsgToPlotAbsoluteTimestamp = Convert.ToInt64(mdtc.m_filteredMqttJsonList[m_lastMsgToPlot].timestamp);


            // A first pass only counts the visible rows so the grid height can be split evenly
            // between them.
            if (hideEmptyPayload)
            {
                int actualRows = 0;

                for (int row = 0; row < numRows; row++)
                {
                    DataEvent dataEvent = (DataEvent)mcp.m_SavedDataEventsList[row];
                    // if hiding the payload and the payload is empty, do not render this row
                    if (hideEmptyPayload && dataEvent.m_Payload == "empty")
                    {
                        continue;
                    }
                    actualRows += 1;
                }
                actualRowsCount = actualRows;
            }
            else
            {
                actualRowsCount = numRows;
            }

            // When every row is hidden or no events are saved, the grid is left empty with no
            // current cell.
            if (actualRowsCount == 0)
            {
                grid.CurrentCell = null;
                return;
            }

            // The header height is subtracted only while headers are visible. For example, a
            // height of 400 with a 24-pixel header and 4 rows gives rows of 94.
            int columnHeadersHeight = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 1;
            int yRowHeight = (grid.Height - columnHeadersHeight) / actualRowsCount;

            for (int row = 0; row < numRows; row++)
            {
                DataEvent dataEvent = (DataEvent) mcp.m_SavedDataEventsList[row];

                // if hiding the payload and the payload is empty, do not render this row
                if (hideEmptyPayload && dataEvent.m_Payload == "empty")
                {
                    continue;
                }

                DataGridViewRow gridRow = new DataGridViewRow();

                // insert legend
                gridRow.HeaderCell.Value = dataEvent.m_EventName;
                gridRow.Height = yRowHeight;

                // retrieve all occurances of plotted entity
                string eventName = dataEvent.m_EventName;
                // All messages that matched this event's name.
                ArrayList matches = (ArrayList) mdtc.m_DataEventMqttJsonDict[eventName];

                // Creates one cell per grid column, so indexes 0 to ColumnCount-1 are valid below.
                gridRow.CreateCells(grid);

                // for each occurance (represented by an "MQTT" message), mark a cell 
                foreach (MqttJson msg in matches)
                { 
                    long msgLocalTimestamp = Convert.ToInt64(msg.timestamp);
                    // A message later than the window has no column to paint.
                    if (msgLocalTimestamp > lastMsgToPlotAbsoluteTimestamp)
                    {
                        continue;
                    }

                    // By default the span covers the whole window: from its first column to its
                    // last.
                    int firstPaintedColumnIndex = 0;
                    int lastPaintedColumnIndex = grid.ColumnCount - 1;

                    // see if the paint should expand into the next timestamp column
                    // but only if next message belongs to event source and the next message comes after the end of the matched period

                    MqttJson nextMsg = mc.FindNextMsgFromCamera(msg.timestamp, dataEvent.m_CameraName, mdtc.m_DataEventMqttJsonDict, mcp.m_SavedDataEventsList);
                    // With no next message from the camera, the span runs to the window's last
                    // column.
                    if (nextMsg != null)
                    {
                        long nextMsgLocalTimestamp = Convert.ToInt64(nextMsg.timestamp);
                        // The span ended at or before the window start, so nothing of it is
                        // visible.
                        if (nextMsgLocalTimestamp <= firstMsgToPlotAbsoluteTimestamp)
                        {
                            continue;
                        }
                        // A next message inside the window ends the span one column earlier. If it
                        // sits in column 4, columns up to 3 are painted.
                        if (nextMsgLocalTimestamp <= lastMsgToPlotAbsoluteTimestamp)
                        {
                            lastPaintedColumnIndex = FindColumnIndexByTimestampMillis(nextMsg.timestamp);
                            lastPaintedColumnIndex--; // Just before the event starts
                        }
                    }

                    // A message before the window start paints from column 0. Otherwise the span
                    // starts at the message's own column.
                    if (msgLocalTimestamp > firstMsgToPlotAbsoluteTimestamp)
                    {
                        firstPaintedColumnIndex = FindColumnIndexByTimestampMillis(msg.timestamp);
                    }

                    // The clamps below keep both indexes within the row's cells. For example, a -1
                    // lookup result, or -2 after the decrement above, becomes 0.
                    if (firstPaintedColumnIndex < 0)
                    { 
                        firstPaintedColumnIndex = 0;
                    }

                    if (lastPaintedColumnIndex < 0)
                    {
                        lastPaintedColumnIndex = 0;
                    }

                    if (firstPaintedColumnIndex >= grid.ColumnCount)
                    {
                        firstPaintedColumnIndex = grid.ColumnCount - 1;
                    }

                    if (lastPaintedColumnIndex >= grid.ColumnCount)
                    {
                        lastPaintedColumnIndex = grid.ColumnCount - 1;
                    }

                    // mark all cells between the first and last painted

                    for (int col = firstPaintedColumnIndex; col <= lastPaintedColumnIndex; col++)
                    {
                        // The cell that CreateCells made is coloured in place: Mono's cell
                        // collection inserts on an indexed set instead of replacing.
                        DataGridViewCell cell = gridRow.Cells[col];
                        // Overlapping spans for the same row simply reapply the event's colour.
                        cell.Style.BackColor = dataEvent.m_Color;
                    }
                } // for each event msg

                // add row to grid
                grid.Rows.Add(gridRow);
            } // for all rows

            // Leaves no cell selected after the rows are rebuilt.
            grid.CurrentCell = null;

        }  // PlotData


        //-------------------------
        int FindNextMsgFromCameraColumnIndex(string i_timestamp, string i_cameraName)
        {
            ConfigParser mcp = m_dashboard.m_configParser;
            Data mdtc = m_dashboard.m_data;

            MqttJson nextMsg = m_dashboard.m_common.FindNextMsgFromCamera(i_timestamp, i_cameraName, mdtc.m_DataEventMqttJsonDict, mcp.m_SavedDataEventsList);
            if (nextMsg == null)
            {
                // -1 matches the not-found value of FindColumnIndexByTimestampMillis.
                return -1;
            }
            int columnIndex = FindColumnIndexByTimestampMillis(nextMsg.timestamp);
            return columnIndex;
        }

        //------------------------
        int FindColumnIndexByTimestampMillis(string in_TimeStampMillis)
        {
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var panel = mainSplit.Panel2;
            var grid = panel.Controls["Grid"] as DataGridView;

            // Linear scan matching the column name to the exact timestamp string. It returns -1
            // when no column matches.
            for (int colIndex = 0; colIndex < grid.Columns.Count; ++colIndex)
            {
                if (grid.Columns[colIndex].Name == in_TimeStampMillis)
                {
                    return colIndex;
                }
            }
            return -1;
        }

        public bool IsZoomed()
        {
            int plotSize = m_dashboard.m_data.m_filteredMqttJsonList.Count;
            int columns = m_dashboard.m_configParser.m_NumMaxCols;

            // Zoomed means there are more filtered messages than the configured maximum columns.
            // For example, 30 messages with 10 columns is zoomed.
            if (plotSize <= columns)
            {
                return false;
            }
            else
            {
                return true; 
            }
        }

        public bool IsAtEnd()
        {
            // Only a Pan(end) call, or the initial state, makes this true. Left and right pans
            // make it false.
            if (m_panFactor == PlotPanFactor.end)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public bool IsAtStart()
        {
            // True only after Pan(start).
            if (m_panFactor == PlotPanFactor.start)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public void Pan(PlotPanFactor factor)
        {
            var mainSplit = m_dashboard.Controls["MainSplit"] as SplitContainer;
            var panel = mainSplit.Panel2;
            var grid = panel.Controls["Grid"] as DataGridView;

            Data mdtc = m_dashboard.m_data;
            // now plot count is larger than zoomed plot size 
            int plotSize = mdtc.m_filteredMqttJsonList.Count;
            // zoomed plot size
            int columns = m_dashboard.m_configParser.m_NumMaxCols;

            // The factor is stored before the early returns below, so a left pan that changes
            // nothing still records left.
            m_panFactor = factor;

            int index1 = 0;
            int index2 = plotSize - 1;

            // When not zoomed, the window is the whole list and the factor does not matter.
            if (IsZoomed() == false)
            {
                SetFirstAndLastPlotColumnIndexes(index1, index2);
                return;
            }

            if (factor == PlotPanFactor.start)
            {
                index1 = 0;
                index2 = columns - 1;
            }
            else if (factor == PlotPanFactor.end)
            {
                // The last `columns` messages: 25 messages with 10 columns gives 15..24.
                index1 = plotSize - columns;
                index2 = plotSize - 1;
            }
            else if (factor == PlotPanFactor.left)
            {
                // find the current column name (timestamp of first column)
                string ts = grid.Columns[0].Name;
                // Maps the first column's timestamp back to its list index. A result of 0 or below
                // leaves the window unchanged.
                int ind = mdtc.GetMessageIndexFromTimestamp(ts);
                
                if (ind <= 0)
                {
                    return;
                }
                // Moves a full window to the left: a first column at 15 gives 5..14.
                index2 = ind - 1;
                index1 = index2 - columns + 1;
            }
            else if (factor == PlotPanFactor.right)
            {
                // find the current column name (timestamp of last column)
                string ts = grid.Columns[columns - 1].Name;
                int ind = mdtc.GetMessageIndexFromTimestamp(ts);
                
                
                // The last column already shows the final message, so the window is unchanged.
                if (ind >= plotSize - 1)
                {
                    return;
                }

                // Moves a full window to the right: a last column at 14 gives 15..24. An overshoot
                // is fixed below.
                index1 = ind + 1;
                index2 = index1 + columns - 1;
            }

            // These four checks re-anchor a window `columns` wide against whichever end it
            // overshot. For example, 20..29 with 25 messages becomes 15..24.
            if (index1 < 0)
            {
                index1 = 0;
                index2 = columns - 1;
            }

            if (index1 >= plotSize)
            {
                index2 = plotSize - 1;
                index1 = index2 - columns + 1;
            }

            if (index2 < 0)
            {
                index1 = 0;
                index2 = columns - 1;
            }

            if (index2 >= plotSize)
            {
                index2 = plotSize - 1;
                index1 = index2 - columns + 1;
            }

            // These final clamps keep each index within 0..plotSize-1.
            if (index1 < 0)
            {
                index1 = 0;
            }

            if (index2 < 0)
            {
                index2 = 0;
            }

            if (index1 >= plotSize)
            {
                index1 = plotSize - 1;
            }

            if (index2 >= plotSize)
            {
                index2 = plotSize - 1;
            }

            // Only stores the window. SetupColumns and PlotData read it when they next run.
            SetFirstAndLastPlotColumnIndexes(index1, index2);
        }

        public void SetFirstAndLastPlotColumnIndexes(int firstColIndex, int lastColIndex)
        {
            // Stored without checks, so callers must pass indexes within the filtered list.
            m_firstMsgToPlot = firstColIndex;
            m_lastMsgToPlot = lastColIndex;
        }
    }
}
