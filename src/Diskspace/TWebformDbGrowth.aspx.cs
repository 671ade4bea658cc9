/*
 * Renders disk-growth charts for one chosen system over a chosen month, quarter, half-year or
 * year. Page_Load checks the session, assembles the shared connection string and, on the first
 * request only, fills the year and system lists and draws the current month. The list handlers
 * turn a selection into a date range and a period key and pass them to BuildCharts. BuildCharts
 * adds one chart to ChartPanel for each row returned for the system, binds it to that row's
 * measurements, adds a forecast series and sums the growth into LabelTotalGrowth.
 * UseAlternateStyle and ChartTopOffset carry layout state from one generated chart to the next
 * within a request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Management;
  
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Web.UI.DataVisualization.Charting;
using System.Drawing.Drawing2D;

using System.Globalization;
 


namespace Diskspace
{
    /// <summary>
    /// The page class holds the controls bound from markup plus two per-request layout fields;
    /// every chart is built in code rather than declared in markup.
    /// </summary>
    public class TWebformAvailability : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlLink stylesheet;
        protected System.Web.UI.HtmlControls.HtmlGenericControl BodyTag;
        protected System.Web.UI.HtmlControls.HtmlForm formDiskspaceChart;
        protected HitWaitControl.HitWaitBox HitWaitBox;
        protected System.Web.UI.WebControls.DropDownList DropDownListSystems;
        protected System.Web.UI.WebControls.DropDownList DropDownListSelector;
        protected System.Web.UI.WebControls.DropDownList DropDownListSelectedYear;
        protected System.Web.UI.WebControls.DropDownList DropDownListMonth;
        protected System.Web.UI.WebControls.DropDownList DropDownListQuarter;
        protected System.Web.UI.WebControls.DropDownList DropDownListYear;
        protected System.Web.UI.WebControls.Button ButtonBack;
        protected System.Web.UI.WebControls.Label LabelTotalGrowth;
        /// <summary>
        /// Receives every chart created by BuildCharts, in the order the charts are built.
        /// </summary>
        protected System.Web.UI.WebControls.Panel ChartPanel;

        /// <summary>
        /// Starts false on each page instance and flips after every chart, so the charts alternate
        /// between the two style branches in BuildCharts.
        /// </summary>
        internal bool UseAlternateStyle;
        /// <summary>
        /// Written into a style entry of each chart and raised by 400 only after an alternate-style
        /// chart, so charts go in pairs per offset: 0, 0, 400, 400, 800, and so on.
        /// </summary>
        internal int ChartTopOffset;

        // SQL
        internal static string ConnectionString = StringDecoder.DecodeString(-1874466609);

    

     /// <summary>
     /// Moves one month ahead, then subtracts the new day-of-month to land on the last day of the
     /// original month, keeping the time of day. Example: 15 Mar becomes 15 Apr, minus 15 days
     /// gives 31 Mar; 31 Jan becomes 28 Feb in a non-leap year, minus 28 days gives 31 Jan.
     /// </summary>
     private DateTime GetLastDayOfMonth(System.DateTime date)
   {
           System.DateTime result = date;
        result = result.AddMonths(1);
        result = result.AddDays(-result.Day);
        return result;

    }


    /// <summary>
    /// Subtracts Day - 1 days, keeping the time of day; 17 Mar minus 16 days gives 1 Mar.
    /// </summary>
    private DateTime GetFirstDayOfMonth(System.DateTime date)
    {
      System.DateTime result = date;
     result = result.AddDays(-(result.Day-1));
        return result;
    }



    protected void Page_Load(object sender, EventArgs e)
       {

           // A session without the entry, such as an expired one, is sent away as well.
           if (Session[StringDecoder.DecodeString(-1874466702)] == null || Session[StringDecoder.DecodeString(-1874466702)].ToString().ToUpper(CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874466728))
            {
                // Response.Redirect with only a URL ends the response, so nothing below runs for a
                // rejected session.
                Response.Redirect(StringDecoder.DecodeString(-1874466740));
            }
       // Added on every request, postbacks included, because control attributes set here are
       // rebuilt each time.
       BodyTag.Attributes.Add(StringDecoder.DecodeString(-1874466755), StringDecoder.DecodeString(-1874466775));


        AppSettingsReader settingsReader = new AppSettingsReader();
        String sqlConnectionString = Application[StringDecoder.DecodeString(-1874466795)].ToString();

      string baseConnectionString = (string)settingsReader.GetValue(StringDecoder.DecodeString(-1874466809), typeof(string));
        // The base value comes from appSettings and the rest from application state. Both must
        // exist, or GetValue and ToString throw before any query. The shared field is written
        // once, whole, so requests that load at the same time don't extend each other's value.
        ConnectionString = baseConnectionString + StringDecoder.DecodeString(-1874466340) + sqlConnectionString;

        // The lists are filled only on the first request; on postbacks their contents and
        // selections are left as they are and the change handlers rebuild the charts.
        if (!Page.IsPostBack)
        {

            // datum prvniho zaznamu ze vsech databazi - aby tam automaticky hledal podle roku
            DropDownListSelectedYear.Items.Clear();
            // The first column of the first row is read as the earliest recorded date, which sets
            // the first year offered in the year list.
            SqlCommand command = new SqlCommand(StringDecoder.DecodeString(-1874466355));
            SqlConnection connection = new SqlConnection();
            connection.ConnectionString = ConnectionString;
            command.Connection = connection;
            command.Connection.Open();
            // CloseConnection makes reader.Close also close the connection; connection.Close
            // afterwards is then a no-op.
            SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
            reader.Read();
            // Defaults used when the query returns no row or a value that does not parse:
            // reader[0] or DateTime.Parse throws inside the try and the empty catch keeps both
            // years at the current year.
            DateTime firstDate = DateTime.Now;
            int firstYear = firstDate.Year;
            int lastYear; int lastIndex; int year; string query; DataSet systems;
            DateTime now = DateTime.Now; lastYear = now.Year; 
            try
            {
                firstDate = DateTime.Parse(reader[0].ToString());
                firstYear = firstDate.Year;
                DateTime currentDate = DateTime.Now; lastYear = currentDate.Year;
            }
            catch { }
       
            reader.Close();
            reader.Dispose();
            connection.Close();
            command.Dispose();

            // lastIndex ends as count - 1, so the latest year is preselected. Example: first year
            // 2019, current year 2022 gives items 2019 to 2022 and lastIndex 3.
            lastIndex = -1;
            for (year = firstYear; year <= lastYear; year++)
            {
                DropDownListSelectedYear.Items.Add(year.ToString());
                lastIndex++;
            }
            DropDownListSelectedYear.Items[lastIndex].Selected = true;
            

            query = StringDecoder.DecodeString(-1874466400);

            // One list entry is added for each row, using one named column as the entry's text and
            // value; the first entry stays selected after filling.
            systems = GetDataSet(query);
            DropDownListSystems.Items.Clear();
            foreach (DataRow row in systems.Tables[0].Rows)
            {
                DropDownListSystems.Items.Add(row[StringDecoder.DecodeString(-1874466471)].ToString());
            }




            // vybrat automaticky aktualni mesic
            DropDownListMonth.SelectedIndex = DateTime.Now.Month -1;

            // Called directly so the first view already shows charts for the current month of the
            // latest year. Index Month - 1 picks the right entry only if the month list holds the
            // twelve months in calendar order.
            DropDownListMonth_SelectedIndexChanged(sender, e);
       

        }


       }
 


        /// <summary>
        /// SqlDataAdapter.Fill opens and closes its own connection. It reads the static
        /// ConnectionString, so Page_Load must have set it first.
        /// </summary>
        private DataSet GetDataSet(string query)
        {

            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(query, ConnectionString);
            adapter.Fill(dataSet);
            return dataSet;
        }


        /// <summary>
        /// Same as GetDataSet, but binds systemName to one named parameter, which the query text
        /// must use. BuildCharts reuses that name for its own query.
        /// </summary>
        private DataSet GetDataSetForSystem(string query, string systemName){

            DataSet dataSet = new DataSet();
            SqlDataAdapter adapter = new SqlDataAdapter(query, ConnectionString);
            adapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874466486), systemName);

            adapter.Fill(dataSet);
            return dataSet;
        }


        protected void Button1_Click(object sender, EventArgs e)
        {

        }



    
/// <summary>
/// Widens the requested range to whole months, runs one query for the rows of the system, then
/// builds, binds and styles one chart per row. The chart query is limited to the widened range.
/// Charts are appended to ChartPanel, and the label receives the summed growth of all charts once
/// the loop ends.
/// </summary>
private void BuildCharts(System.DateTime from, System.DateTime to, string period, string systemName)

{

            DataRow systemy;
    DateTime startDate = from;
    DateTime periodStart = GetFirstDayOfMonth(startDate);

    DateTime periodEnd = GetLastDayOfMonth(to);
    // The end bound moves to the start of the following month. Example: from = to = 15 Mar gives
    // periodStart 1 Mar and periodEnd 1 Apr.
    periodEnd = periodEnd.AddDays(1);
    


    string query;
    query = StringDecoder.DecodeString(-1874466508);
    DataSet ds;
    ds = GetDataSetForSystem(query, systemName);




    decimal totalGrowth;
    totalGrowth = 0;

    foreach (DataRow row in ds.Tables[0].Rows)
    {
        systemy = row;

        // tabulka od do - pro vypocty
        DataSet nakupni;
        SqlDataAdapter adapter;
        // Four parameters: the system, the widened start and end, and the current row's
        // identifying value as text.
        adapter = new SqlDataAdapter(StringDecoder.DecodeString(-1874467124), ConnectionString);

        adapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874466486), systemName);
        adapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874466849), periodStart);
        adapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874466872), periodEnd);
        adapter.SelectCommand.Parameters.AddWithValue(StringDecoder.DecodeString(-1874466881), systemy[StringDecoder.DecodeString(-1874466902)].ToString());
        nakupni = new DataSet();
        adapter.Fill(nakupni);


        Chart novygraf;
        novygraf = new Chart();
        // The prefix, system name and row value form the ID, so charts on the panel get distinct
        // IDs as long as row values differ.
        novygraf.ID = StringDecoder.DecodeString(-1874466924) + systemName + systemy[StringDecoder.DecodeString(-1874466902)].ToString();
        novygraf.Width = 517;
        novygraf.Height = 356;
        // Non-critical chart errors are suppressed instead of thrown during rendering.
        novygraf.SuppressExceptions = true;
        novygraf.Palette = ChartColorPalette.SemiTransparent;
        novygraf.ChartAreas.Add(StringDecoder.DecodeString(-1874466936));

        novygraf.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
        novygraf.BackGradientStyle = GradientStyle.DiagonalLeft;
        novygraf.AntiAliasing = AntiAliasingStyles.All;


        novygraf.Titles.Add(systemName + StringDecoder.DecodeString(-1874466948) + systemy[StringDecoder.DecodeString(-1874466902)].ToString());
        // The text given to Add is replaced straight away, with a different separator.
        novygraf.Titles[0].Text = systemName + StringDecoder.DecodeString(-1874466956) + systemy[StringDecoder.DecodeString(-1874466902)].ToString();
        // Copies every property of the default title font except the size, which becomes 12; the
        // later fonts follow the same pattern at other sizes.
        novygraf.Titles[0].Font = new System.Drawing.Font(novygraf.Titles[0].Font.Name, 12, novygraf.Titles[0].Font.Style,
                        novygraf.Titles[0].Font.Unit, novygraf.Titles[0].Font.GdiCharSet, novygraf.Titles[0].Font.GdiVerticalFont);


        // Subtitles come from the last data row and are added only when the range has data;
        // otherwise the chart keeps its single title.
        if (nakupni.Tables[0].Rows.Count > 0)
        {
      DataRow nakupni_snap;
      nakupni_snap = nakupni.Tables[0].Rows[nakupni.Tables[0].Rows.Count - 1];


            novygraf.Titles.Add(nakupni_snap[StringDecoder.DecodeString(-1874466966)].ToString());
            novygraf.Titles[1].Text = nakupni_snap[StringDecoder.DecodeString(-1874466966)].ToString() + StringDecoder.DecodeString(-1874466956) + systemy[StringDecoder.DecodeString(-1874466902)].ToString();
            novygraf.Titles[1].Font = new System.Drawing.Font(novygraf.Titles[0].Font.Name, 9, novygraf.Titles[0].Font.Style,
                            novygraf.Titles[0].Font.Unit, novygraf.Titles[0].Font.GdiCharSet, novygraf.Titles[0].Font.GdiVerticalFont);


            novygraf.Titles.Add(nakupni_snap[StringDecoder.DecodeString(-1874466988)].ToString());
            // As with the first title, the text passed to Add is overwritten, here with a fixed
            // prefix and a different column of the same row.
            novygraf.Titles[2].Text = StringDecoder.DecodeString(-1874467003) + nakupni_snap[StringDecoder.DecodeString(-1874467017)].ToString();
            novygraf.Titles[2].Font = new System.Drawing.Font(novygraf.Titles[0].Font.Name, 9, novygraf.Titles[0].Font.Style,
                            novygraf.Titles[0].Font.Unit, novygraf.Titles[0].Font.GdiCharSet, novygraf.Titles[0].Font.GdiVerticalFont);


        }

        // Stays 0 if period matches none of the three keys. The month handler sends the first key
        // (weekly axis, forecast 4). The quarter handler sends the second (weekly axis, 8). The
        // year handler sends the third (monthly axis, 12).
        int forecastPeriod;
        forecastPeriod = 0;
   

        if(period == StringDecoder.DecodeString(-1874467040))
        {
            novygraf.ChartAreas[0].AxisX.Interval = 1;
            novygraf.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Weeks;
            forecastPeriod = 4;
        }



        if (period == StringDecoder.DecodeString(-1874467052))
        {
            novygraf.ChartAreas[0].AxisX.Interval = 1;
            novygraf.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Weeks;
            forecastPeriod = 8;
        }


        if (period == StringDecoder.DecodeString(-1874467062))
        {
            novygraf.ChartAreas[0].AxisX.Interval = 1;
            novygraf.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Months;
            forecastPeriod = 12;
        }






        // Added to the panel before it is configured and bound; panel order therefore follows row
        // order.
        ChartPanel.Controls.Add(novygraf);
        // Series 0 and 1 are bound to data columns below. Series 2 gets no binding and is filled
        // only by the forecast formula.
        novygraf.Series.Add(StringDecoder.DecodeString(-1874467587));
        novygraf.Series.Add(StringDecoder.DecodeString(-1874467606));
        novygraf.Series.Add(StringDecoder.DecodeString(-1874467632));

        novygraf.Series[0].ChartType = SeriesChartType.Spline; 
        novygraf.Series[1].ChartType = SeriesChartType.Spline;
        novygraf.Series[2].ChartType = SeriesChartType.Spline;




        // pro popisek
        decimal deltaday;
        deltaday = 0;
        double maxvelikost;
        maxvelikost = 0;

        // Growth is the first column's value in the last row minus the same value in the first
        // row. Example: 120.5 then 135.0 gives deltaday 14.5, which is added to totalGrowth. A
        // chart with no rows adds 0, and decimal.Parse follows the current culture.
        if (nakupni.Tables[0].Rows.Count > 0)
        {
            decimal zacatek; 
            decimal konec;
      zacatek = decimal.Parse(nakupni.Tables[0].Rows[0][StringDecoder.DecodeString(-1874467647)].ToString());

            konec = decimal.Parse(nakupni.Tables[0].Rows[nakupni.Tables[0].Rows.Count - 1][StringDecoder.DecodeString(-1874467647)].ToString());

                maxvelikost = double.Parse(nakupni.Tables[0].Rows[nakupni.Tables[0].Rows.Count - 1][StringDecoder.DecodeString(-1874467667)].ToString());
                deltaday = konec - zacatek;
                totalGrowth = totalGrowth + deltaday;
        }






        // The X-axis title shows this chart's deltaday through a format string, with a second
        // fixed line below it.
        novygraf.ChartAreas[0].AxisX.Title = string.Format(StringDecoder.DecodeString(-1874467686),
        deltaday) + Environment.NewLine + StringDecoder.DecodeString(-1874467723);
        novygraf.ChartAreas[0].AxisX.TitleFont =
              new System.Drawing.Font(StringDecoder.DecodeString(-1874467744), 11, novygraf.Titles[0].Font.Style,
              novygraf.Titles[0].Font.Unit, novygraf.Titles[0].Font.GdiCharSet, novygraf.Titles[0].Font.GdiVerticalFont);


    novygraf.ChartAreas[0].AxisY.Title = StringDecoder.DecodeString(-1874467755);
        novygraf.ChartAreas[0].AxisY.TitleFont = new System.Drawing.Font(StringDecoder.DecodeString(-1874467744), 12, novygraf.Titles[0].Font.Style,
                      novygraf.Titles[0].Font.Unit, novygraf.Titles[0].Font.GdiCharSet, novygraf.Titles[0].Font.GdiVerticalFont);



        novygraf.Legends.Add(StringDecoder.DecodeString(-1874467762));
        // Both bound series share one X column. Series 0 takes X values as DateTime and series 1
        // as Date.
        novygraf.Series[0].XValueMember = StringDecoder.DecodeString(-1874467773);
        novygraf.Series[0].XValueType = ChartValueType.DateTime;
        novygraf.Series[0].YValueMembers = StringDecoder.DecodeString(-1874467647);
        novygraf.Series[0].BorderWidth = 7;
        novygraf.Series[1].XValueMember = StringDecoder.DecodeString(-1874467773);
        novygraf.Series[1].XValueType = ChartValueType.Date;
        novygraf.Series[1].YValueMembers = StringDecoder.DecodeString(-1874467667);
        novygraf.Series[1].BorderWidth = 5;
        novygraf.Series[1].BorderDashStyle = ChartDashStyle.Dot;

        novygraf.Series[2].BorderWidth = 3;
        novygraf.Series[2].BorderDashStyle = ChartDashStyle.Dash;




        // The series keep their member settings until DataBind runs further down. The point edits
        // and the forecast must come after that call, or the series would still be empty.
        novygraf.DataSource = nakupni;


        // Both branches set identical colours and border. They differ only in the first style
        // value, and only the alternate branch advances ChartTopOffset, after using the current
        // value.
        if (UseAlternateStyle)
        {

            novygraf.BackColor = ColorTranslator.FromHtml(StringDecoder.DecodeString(-1874467790));
            novygraf.Legends[0].BackColor = System.Drawing.Color.Transparent;
            novygraf.Legends[0].BorderDashStyle = ChartDashStyle.Solid;
            novygraf.Legends[0].BorderWidth = 1;
            novygraf.Legends[0].BorderColor = System.Drawing.Color.Black;
            novygraf.ChartAreas[0].BackColor = System.Drawing.Color.WhiteSmoke;

            novygraf.Style.Add(StringDecoder.DecodeString(-1874467808), StringDecoder.DecodeString(-1874467813));
            novygraf.Style.Add(StringDecoder.DecodeString(-1874467825), ChartTopOffset.ToString() + StringDecoder.DecodeString(-1874467839));
            novygraf.Style.Add(StringDecoder.DecodeString(-1874467334), StringDecoder.DecodeString(-1874467351));
        ChartTopOffset = ChartTopOffset + 400;

        }
        else
        {
            novygraf.BackColor = ColorTranslator.FromHtml(StringDecoder.DecodeString(-1874467790));
            novygraf.Legends[0].BackColor = System.Drawing.Color.Transparent;
            novygraf.Legends[0].BorderDashStyle = ChartDashStyle.Solid;
            novygraf.Legends[0].BorderWidth = 1;
            novygraf.Legends[0].BorderColor = System.Drawing.Color.Black;
            novygraf.ChartAreas[0].BackColor = System.Drawing.Color.WhiteSmoke;
            novygraf.Style.Add(StringDecoder.DecodeString(-1874467808), StringDecoder.DecodeString(-1874467368));
            novygraf.Style.Add(StringDecoder.DecodeString(-1874467825), ChartTopOffset.ToString() + StringDecoder.DecodeString(-1874467839));
            novygraf.Style.Add(StringDecoder.DecodeString(-1874467334), StringDecoder.DecodeString(-1874467351));
        }


        novygraf.DataBind();




        // Above 500 the Y maximum gets a fifth as headroom (1000 becomes 1200); at or below 500
        // the axis keeps its automatic range.
        if (maxvelikost > 500)
        {
            double margin;
   margin = maxvelikost / 5;
            novygraf.ChartAreas[0].AxisY.Maximum = System.Convert.ToDouble(maxvelikost) + System.Convert.ToDouble(margin);
        }

            novygraf.Series[1].ToolTip = StringDecoder.DecodeString(-1874467373);
            novygraf.Series[0].ToolTip = StringDecoder.DecodeString(-1874467416);
            novygraf.Series[0].ToolTip += StringDecoder.DecodeString(-1874467450);



            // tohle je potřebné kvůli chybě, ta byla tehdy že se to snažilo vypočítat i pro prázdné hodnoty 0.0 o těch se nemá ani začít jednat, tak je nahrazuje nepatrnou hodnotou
            if(nakupni.Tables[0].Rows.Count > 2)
            {
                DataPointCollection points;
                points = novygraf.Series[0].Points;
                double[] yValues; yValues = null; int pointIndex; pointIndex = 0; double value; int i;
                foreach (DataPoint point in points)
                {
                    yValues = point.YValues;
                    for (i = 0; i < yValues.Length; i++)
                    {
                        value = yValues[i];
                        // Any Y value at or below zero is replaced by a parsed fixed value written
                        // to index 0; with one Y member per point, index i and index 0 are the
                        // same.
                        if (value <= 0)
                        {
                            value = double.Parse(StringDecoder.DecodeString(-1874467476)); yValues[0] = value;
                        }
                    }
                    // YValues is assigned back so the changed array is stored on the point itself.
                    novygraf.Series[0].Points[pointIndex].YValues = yValues;
                    pointIndex++;

                }
                // Runs the forecasting formula from series 0 into series 2, with a parameter
                // string built around forecastPeriod. If it throws, it is retried once with 3, and
                // an exception from the retry leaves BuildCharts.
                try
                {
                    novygraf.DataManipulator.FinancialFormula(FinancialFormula.Forecasting, StringDecoder.DecodeString(-1874467488) + forecastPeriod.ToString() + StringDecoder.DecodeString(-1874467501), novygraf.Series[0], novygraf.Series[2]);
                }
                catch
                {
                    forecastPeriod = 3;
                    novygraf.DataManipulator.FinancialFormula(FinancialFormula.Forecasting, StringDecoder.DecodeString(-1874467488) + forecastPeriod.ToString() + StringDecoder.DecodeString(-1874467501), novygraf.Series[0], novygraf.Series[2]);
                
                }

            }

                

        // Flipped per chart, so the next chart uses the other style branch.
        UseAlternateStyle = !UseAlternateStyle;

    }



    // Written once after all charts, with the summed growth of every chart that had data.
    LabelTotalGrowth.Text = string.Format(StringDecoder.DecodeString(-1874467522),
        totalGrowth);

    }



    /// <summary>
    /// Draws a text line near the bottom left of a chart, only when the painted element is the
    /// chart itself. The font is the first title's font at size 8. The y position is the chart
    /// height minus the text height minus 25; for height 356 and text height 13 that is 318.
    /// </summary>
    private void Chart_PostPaint(object sender, System.Web.UI.DataVisualization.Charting.ChartPaintEventArgs e)
    {
        // vypisovat popisek - podpis jako legendu - vlevo pod grafem 
        // musí to dělat každy chart zvlášť
        if (e.ChartElement is System.Web.UI.DataVisualization.Charting.Chart)
        {
            Chart newchart = (Chart)sender;


            int xlevyokraj; 
            xlevyokraj = 155;

            string podpis;
            podpis = string.Empty;
            podpis += StringDecoder.DecodeString(-1874467568);



            Graphics graphics; graphics = e.ChartGraphics.Graphics;

            Font font;
            font = new System.Drawing.Font(newchart.Titles[0].Font.Name, 8, newchart.Titles[0].Font.Style,
                          newchart.Titles[0].Font.Unit, newchart.Titles[0].Font.GdiCharSet, newchart.Titles[0].Font.GdiVerticalFont);

            Brush brush; brush = Brushes.Black;

            int vyskatext;
            vyskatext = (int)graphics.MeasureString(podpis, font).Height;

            // Height.Value is the pixel count given when the chart's Height was set as an integer.
            int ytext; ytext = (int)e.Chart.Height.Value;
            ytext = ytext - vyskatext - 25;

            graphics.DrawString(podpis, font, brush, xlevyokraj, ytext);

        }

      }








    // register event script 
    private void Chart_Click(object sender, ImageMapEventArgs e)
    {
        // The script depends on the upper-cased browser name matching a fixed string. Both scripts
        // use the same key, so only the first one registered in a request is emitted.
        if (Request.Browser.Browser.ToString().ToUpper(CultureInfo.InvariantCulture) == StringDecoder.DecodeString(-1874467582))
        ClientScript.RegisterStartupScript(GetType(), StringDecoder.DecodeString(-1874468101), StringDecoder.DecodeString(-1874468124));
        else
        ClientScript.RegisterStartupScript(GetType(), StringDecoder.DecodeString(-1874468101), StringDecoder.DecodeString(-1874468249));
    }








    /// <summary>
    /// Index 0, 1 and 2 show the month, quarter or year list and hide the other two. The matching
    /// handler is then called so the charts follow the new mode. Any other index changes nothing.
    /// </summary>
    protected void DropDownListSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DropDownListSelector.SelectedIndex == 0)
        {
            DropDownListMonth.Visible = true;
            DropDownListQuarter.Visible = false;
            DropDownListYear.Visible = false;
            DropDownListMonth_SelectedIndexChanged(sender, e);
        }

        if (DropDownListSelector.SelectedIndex == 1)
        {
            DropDownListMonth.Visible = false;
            DropDownListQuarter.Visible = true;
            DropDownListYear.Visible = false;
            DropDownListQuarter_SelectedIndexChanged(sender, e);
        }

        if (DropDownListSelector.SelectedIndex == 2)
        {
            DropDownListMonth.Visible = false;
            DropDownListQuarter.Visible = false;
            DropDownListYear.Visible = true;
            DropDownListYear_SelectedIndexChanged(sender, e);
        }
    }






    /// <summary>
    /// The month and the selected year are parsed with a fixed culture. The same date is passed as
    /// start and end, and BuildCharts widens it to that whole month.
    /// </summary>
    protected void DropDownListMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        DateTime selectedDate;
  selectedDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), DropDownListMonth.SelectedValue, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));

        BuildCharts(selectedDate,selectedDate , StringDecoder.DecodeString(-1874467040), DropDownListSystems.SelectedValue);
    }


    /// <summary>
    /// Quarter index k spans months 3k + 1 to 3k + 3; index 2 gives July to September, which
    /// BuildCharts widens to 1 Jul up to the 1 Oct bound. Indexes outside 0 to 3 build nothing.
    /// </summary>
    protected void DropDownListQuarter_SelectedIndexChanged(object sender, EventArgs e)
    {
         if(DropDownListQuarter.SelectedIndex == 0)
        {
            DateTime startDate;
  startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate;
  endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 3, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467052), DropDownListSystems.SelectedValue);
        }


        if (DropDownListQuarter.SelectedIndex == 1)
        {
            DateTime startDate;
  startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 4, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate;
  endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 6, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467052), DropDownListSystems.SelectedValue);
        }


        if (DropDownListQuarter.SelectedIndex == 2)
        {
            DateTime startDate; startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 7, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate;
  endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 9, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467052), DropDownListSystems.SelectedValue);
        }


        if (DropDownListQuarter.SelectedIndex == 3)
        {
            DateTime startDate; startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 10, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate;
  endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467052), DropDownListSystems.SelectedValue);
        }
    }



    /// <summary>
    /// Index 0 covers months 1 to 6, index 1 months 7 to 12 and index 2 months 1 to 12. All three
    /// send the same period key, so the axis is monthly and the forecast spans 12.
    /// </summary>
    protected void DropDownListYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DropDownListYear.SelectedIndex == 0)
        {
            DateTime startDate; startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate; endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 6, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467062), DropDownListSystems.SelectedValue);

        }


        if (DropDownListYear.SelectedIndex == 1)
        {
            DateTime startDate;
           startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 7, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate; endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467062), DropDownListSystems.SelectedValue);
        }


        if (DropDownListYear.SelectedIndex == 2)
        {
            DateTime startDate; startDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 1, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            DateTime endDate;
  endDate = DateTime.Parse(string.Format(StringDecoder.DecodeString(-1874467896), 12, DropDownListSelectedYear.SelectedValue), CultureInfo.GetCultureInfo(StringDecoder.DecodeString(-1874467911)));
            BuildCharts(startDate, endDate, StringDecoder.DecodeString(-1874467062), DropDownListSystems.SelectedValue);
        }
    }






    /// <summary>
    /// Ends the response and sends the browser to a fixed page.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    { 
        Response.Redirect(StringDecoder.DecodeString(-1874467923));

    }












}
} // namespace
