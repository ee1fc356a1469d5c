using System.Drawing;

namespace MarkersDashboard
{
    /// <summary>
    /// The dashboard window: loads the project and its data file, and drives the Plotter from the
    /// pan buttons, resizing and the auto refresh timer.
    /// </summary>
    public partial class DashboardForm : Form
    {
        //----------------------
        // The Plotter reads the project, the data and the helpers through these
        public ConfigParser m_configParser;
        public Data m_data;
        public Common m_common;
        //----------------------

        Plotter m_plotter;

        public DashboardForm()
        {
            m_configParser = new ConfigParser();
            m_data = new Data();
            m_common = new Common();
            // Made before the controls, because a resize while they are built already plots.
            m_plotter = new Plotter(this);

            InitializeComponent();
        }


        //--------------------------
        // The project file is the first command-line argument
        private void DashboardForm_Load(object sender, EventArgs e)
        {
            string[] l_args = Environment.GetCommandLineArgs();
            if (l_args.Length < 2 || !LoadProject(l_args[1]))
            {
                MessageBox.Show("Error parsing project file.", "Error");
                Close();
            }
        }


        /// <summary>
        /// Parses the project, applies its look, reads its data file and plots the newest
        /// messages. Returns false, with nothing plotted, when the project cannot be parsed.
        /// </summary>
        public bool LoadProject(string i_projectFilePath)
        {
            if (!m_configParser.ParseProject(i_projectFilePath))
            {
                return false;
            }

            Text = m_configParser.m_Title;
            BackColor = m_configParser.m_BackgroundColor;
            label_title.Text = m_configParser.m_Title;
            label_title.Font = new Font("Arial", m_configParser.m_TitleFontSize);
            label_title.ForeColor = m_configParser.m_TitleColor;
            label_count.ForeColor = m_configParser.m_TextColor;
            Grid.BackgroundColor = m_configParser.m_PlotBackgroundColor;

            m_data.Load(m_configParser);
            m_plotter.Init();
            m_plotter.Pan(PlotPanFactor.end);
            Replot();

            if (m_configParser.m_DashAutoRefresh)
            {
                timer_refresh.Interval = m_configParser.m_DashRefreshRate * 1000;
                timer_refresh.Start();
            }
            return true;
        }


        //--------------------------
        // Reads the data file again; a window at the end follows the new messages.
        private void timer_refresh_Tick(object sender, EventArgs e)
        {
            m_data.Load(m_configParser);
            if (m_plotter.IsAtEnd())
            {
                m_plotter.Pan(PlotPanFactor.end);
            }
            Replot();
        }


        //--------------------------
        // Row heights and header fonts follow the size of the grid
        private void DashboardForm_Resize(object sender, EventArgs e)
        {
            Replot();
        }


        //--------------------------
        private void button_start_Click(object sender, EventArgs e)
        {
            m_plotter.Pan(PlotPanFactor.start);
            Replot();
        }


        private void button_left_Click(object sender, EventArgs e)
        {
            m_plotter.Pan(PlotPanFactor.left);
            Replot();
        }


        private void button_right_Click(object sender, EventArgs e)
        {
            m_plotter.Pan(PlotPanFactor.right);
            Replot();
        }


        private void button_end_Click(object sender, EventArgs e)
        {
            m_plotter.Pan(PlotPanFactor.end);
            Replot();
        }


        //--------------------------
        // Builds the columns of the current window and paints them; panning only means something
        // while not all messages fit in the grid.
        void Replot()
        {
            m_plotter.SetupColumns();
            m_plotter.PlotData();

            bool l_zoomed = m_plotter.IsZoomed();
            button_start.Enabled = l_zoomed && !m_plotter.IsAtStart();
            button_left.Enabled = l_zoomed && !m_plotter.IsAtStart();
            button_right.Enabled = l_zoomed && !m_plotter.IsAtEnd();
            button_end.Enabled = l_zoomed && !m_plotter.IsAtEnd();
        }
    }
}
