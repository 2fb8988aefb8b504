/*
 * Shows one database maintenance job in a fixed dialog: its description, an enabled checkbox, the
 * last and next run, the last outcome and a Ukrainian text rendering of each schedule entry. The
 * constructor loads the job's info, schedule and log from DataSetPager.Service, and the Load
 * handler paints them through UpdateDisplay, so those fields must be filled before the form loads.
 * The checkbox, Run now and Refresh handlers each go through WrapOperation, which calls the
 * service, reloads the shared fields and repaints. ScheduleToString uses log2exact to turn
 * single-bit codes into indexes into its word tables.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsyncOpLib;
using ErrorLib;
using Grpc.Core;
using ModelLayer;
using ProxyService;
using ProxyService.Format;
using static FlexiCRMService.IFlexiCRMService;

namespace BaseLib.DbMaintenance
{
    public class MaintenanceJobForm : Form
    {
        /// <summary>
        /// Server state for Job, overwritten by the constructor and each handler and read by
        /// DisplayInfo and DisplaySchedule; info must be non-null before either display method
        /// runs.
        /// </summary>
        private MaintenanceJobInfo info;
        private IReadOnlyList<MaintenanceJobLog> log;
        private IReadOnlyList<MaintenanceJobSchedule> schedule;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel;
        private Label lblDescription;
        private CheckBox chkJobEnabled;
        private Label lblInfo;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button btnRunNow;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button btnRefresh;
        private Button btnClose;

        /// <summary>
        /// Registry entry for the job; its JobCode builds the JobId for every service call, and its
        /// FullDisplayName becomes the window title on Load.
        /// </summary>
        public MaintenanceJobRegistry Job { get; }

        /// <summary>
        /// Fetches info, schedule and log for the job; First() throws if the info query returns no
        /// rows, so a job unknown to the server fails here rather than on display.
        /// </summary>
        public MaintenanceJobForm(MaintenanceJobRegistry job)
        {
            InitializeComponent();
            
            Job = job;
            SimpleAsync.Execute(async () =>
                {
                    var jobId = new JobId(Job.JobCode);
                    info =
                        (await DataSetPager.Service.srvGetMaintenanceJobInfo(jobId)).First();
                    schedule =
                        await DataSetPager.Service.srvGetMaintenanceJobSchedule(jobId);
                    log =
                        await DataSetPager.Service.srvGetMaintenanceJobLog(jobId);
                });
        }

        private void UpdateDisplay()
        {
            DisplayInfo();
            DisplaySchedule();
        }

        private void DisplayInfo()
        {
            lblDescription.Text = info.Description;
            chkJobEnabled.Checked = info.Enabled != 0;
        }

        /// <summary>
        /// Returns i when value equals 2 to the power i and that power does not exceed max, else
        /// -1; e.g. (8, 128) walks n = 1, 2, 4, 8 and returns 3, while 6, 0 or 256 with max 128
        /// return -1.
        /// </summary>
        private int log2exact(int value, int max)
        {
            int i = 0;
            for(int n = 1;n<=value && n<=max; n<<=1)
            {
                if (value == n)
                    return i;
                ++i;
            }
            return -1;
        }

        /// <summary>
        /// Builds a Ukrainian sentence for one schedule entry, choosing phrasing by FreqType and
        /// then adding time-of-day and date-range clauses; any FreqType that is not a single power
        /// of two up to 128 yields "???".
        /// </summary>
        private string ScheduleToString(MaintenanceJobSchedule scheduleEntry)
        {
            string[] freqIntervalNames =
            {
                "один раз", "", "день", "тиждень", "місяць", "місяць", "при запуску служби SQLServerAgent", "кожний раз, коли CPU простоює"
            };
            string[] recurrancesFreqIntervalNames =
            {
                "один раз", "", "дні", "тижні", "місяці", "місяці", "при запуску служби SQLServerAgent", "кожний раз, коли CPU простоює"
            };
            string[] whichDays =
            {
                "неділю", "понеділок", "вівторок", "середу", "четвер", "п'ятницю", "суботу", "день", "будній день", "вихідний день"
            };
            // Parallel to whichDays: true selects the masculine ordinal and "кожний", false the
            // feminine forms from whichWeeks2 and "кожну".
            bool[] genders = { false, true, true, false, true, false, false, true, true, true };
            string[] whichWeeks = { "перший", "другий", "третій", "четвертий", "останній" };
            string[] whichWeeks2 = { "першу", "другу", "третю", "четверту", "останню" };
            string[] subdayIntervalNames = { "", "секунд", "хвилин", "годин" };
            int freqIntervalIndex = log2exact(scheduleEntry.FreqType, 128);
            if(freqIntervalIndex<0)
                return "???";
            var sb = new StringBuilder();
            // Index 0 means FreqType 1, so the wording becomes "run once" instead of "keep
            // running".
            if (freqIntervalIndex == 0)
                sb.Append("  Запустити ");
            else
                sb.Append("  Запускати ");
            switch (scheduleEntry.FreqType)
            {
                case 4:
                    // Counts above 4 get "в" appended to the plural noun to give the form
                    // Ukrainian uses after five or more, e.g. 6 becomes "кожні 6 днів".
                    if (1 < scheduleEntry.FreqInterval)
                    {
                        sb.AppendFormat("кожні {0} дні", scheduleEntry.FreqInterval);
                        if (4 < scheduleEntry.FreqInterval)
                            sb.Append("в");
                    }
                    else
                        sb.AppendFormat("кожний день");
                    break;
                case 8:
                    if (1 < scheduleEntry.FreqRecurrenceFactor)
                    {
                        sb.AppendFormat("кожні {0} тижні", scheduleEntry.FreqRecurrenceFactor);
                        if (4 < scheduleEntry.FreqRecurrenceFactor)
                            sb.Append("в");
                    }
                    else
                        sb.Append("кожний тиждень");

                    sb.Append(" у ");
                    bool firstTime = true;
                    int n = 0;
                    // FreqInterval is a weekday bitmask, bit 1 for whichDays[0]; e.g. 42 (2 + 8 +
                    // 32) prints "понеділок, середу, п'ятницю" separated by commas.
                    for (int i = 1; i < 128; i <<= 1)
                    {
                        if ((scheduleEntry.FreqInterval & i) != 0)
                        {
                            if (firstTime)
                                firstTime = false;
                            else
                                sb.Append(", ");
                            sb.Append(whichDays[n]);
                        }

                        ++n;
                    }

                    break;
                case 16:
                    if (1 < scheduleEntry.FreqRecurrenceFactor)
                    {
                        sb.AppendFormat(
                            "кожні {0} місяці", scheduleEntry.FreqRecurrenceFactor, recurrancesFreqIntervalNames[freqIntervalIndex]);
                        if (4 < scheduleEntry.FreqRecurrenceFactor)
                            sb.Append("в");
                    }
                    else
                        sb.AppendFormat("кожний місяць", freqIntervalNames[freqIntervalIndex]);

                    sb.AppendFormat(", {0}-го числа", scheduleEntry.FreqInterval);
                    break;
                case 32:
                    // FreqInterval is a 1-based index into whichDays and genders, so it must be
                    // between 1 and 10 here.
                    if (genders[scheduleEntry.FreqInterval - 1])
                        sb.Append("кожний ");
                    else
                        sb.Append("кожну ");
                    // FreqRelativeInterval must be a single bit from 1 to 16, picking the ordinal;
                    // e.g. FreqInterval 2 with FreqRelativeInterval 1 gives "кожний перший
                    // понеділок".
                    int n2 = log2exact(scheduleEntry.FreqRelativeInterval, 16);
                    if (genders[scheduleEntry.FreqInterval - 1])
                        sb.Append(whichWeeks[n2]);
                    else
                        sb.Append(whichWeeks2[n2]);
                    sb.AppendFormat(" {0} ", whichDays[scheduleEntry.FreqInterval - 1]);
                    if (1 < scheduleEntry.FreqRecurrenceFactor)
                    {
                        sb.AppendFormat("кожні {0} місяці", scheduleEntry.FreqRecurrenceFactor, recurrancesFreqIntervalNames[freqIntervalIndex]);
                        if (4 < scheduleEntry.FreqRecurrenceFactor) sb.Append("в");
                    }
                    else
                        sb.AppendFormat("кожний місяць", freqIntervalNames[freqIntervalIndex]);
                    break;
            }
            // Subday type 1 means a single start time; 0 adds no time clause; other single-bit
            // values up to 8 pick a unit from subdayIntervalNames, e.g. 4 gives index 2, minutes.
            if (1 == scheduleEntry.FreqSubdayType)
                sb.Append(" в " + BCDTime.GetTimeString(scheduleEntry.ActiveStartTime));
            else if (0 != scheduleEntry.FreqSubdayType)
            {
                int n3 = log2exact(scheduleEntry.FreqSubdayType, 8);
                // An interval of 1 adds "у" to make the singular accusative; counts below 5 take
                // "и", e.g. 2 gives "кожні 2 години" and 15 gives "кожні 15 годин".
                if (1 == scheduleEntry.FreqSubdayInterval)
                    sb.Append(", кожну " + subdayIntervalNames[n3] + "у");
                else
                {
                    sb.Append(", кожні ");
                    sb.Append(scheduleEntry.FreqSubdayInterval);
                    sb.Append(" " + subdayIntervalNames[n3]);
                    if (scheduleEntry.FreqSubdayInterval < 5)
                        sb.Append("и");
                }

                sb.Append(", між ");
                sb.Append(BCDTime.GetTimeString(scheduleEntry.ActiveStartTime));
                sb.Append(" та ");
                sb.Append(BCDTime.GetTimeString(scheduleEntry.ActiveEndTime));
            }

            sb.Append(".\r\n  Розклад буде застосований з ");
            // A missing start date is shown as today; an end date equal to 99991231 produces no
            // closing "до" clause.
            if (!scheduleEntry.ActiveStartDate.HasValue)
                sb.Append("сьогодні");
            else
                sb.Append(BCDTime.GetDateString(scheduleEntry.ActiveStartDate.Value));
            if (99991231 != scheduleEntry.ActiveEndDate)
                sb.Append(" до " + BCDTime.GetDateString(scheduleEntry.ActiveEndDate));
            sb.Append(".");
            return sb.ToString();
        }

        /// <summary>
        /// Writes the last and next run, the last outcome and one ScheduleToString block per entry
        /// into lblInfo, or a placeholder line when the schedule is empty.
        /// </summary>
        private void DisplaySchedule()
        {
            StringBuilder sb = new StringBuilder();
            
            sb.AppendFormat("Останній запуск: {0}     Наступний запуск: {1}",
                BCDTime.GetDateTimeString(info.LastRunDate, info.LastRunTime),
                BCDTime.GetDateTimeString(info.NextRunDate, info.NextRunTime));
            
            sb.AppendFormat("\r\n\r\nРезультат останнього виконання: {0}", info.LastRunOutcome);
            
            sb.Append("\r\n\r\nРозклад:");
            if (schedule.Count > 0)
            {
                foreach (var scheduleEntry in schedule)
                {
                    sb.AppendLine();
                    sb.Append(ScheduleToString(scheduleEntry));
                }
            }
            else
                sb.Append("  Не призначено жодного.");

            // AutoSize lets the label, and through the autosizing table and form the dialog, grow
            // to fit however many schedule lines were produced.
            lblInfo.AutoSize = true;
            lblInfo.Text = sb.ToString();
        }

        /// <summary>
        /// DisplayInfo sets Checked programmatically, which also raises this event; comparing with
        /// info.Enabled makes those repaints return early without a server call.
        /// </summary>
        private void chkJobEnabled_CheckedChanged(object sender, EventArgs e)
        {
            bool newValue = chkJobEnabled.Checked;
            bool oldValue = info.Enabled != 0;
            if (newValue == oldValue)
                return;
            
            WrapOperation(async () =>
            {
                var jobId = new JobId(Job.JobCode);
                
                await DataSetPager.Service.srvEnableMaintenanceJob(
                    new srvEnableMaintenanceJobRequest(
                        newValue,
                        jobId
                    )
                );
                
                // Reloads info and log so the repaint shows the server's resulting state; the
                // schedule is not refetched here.
                info =
                    (await DataSetPager.Service.srvGetMaintenanceJobInfo(jobId)).First();
                log =
                    await DataSetPager.Service.srvGetMaintenanceJobLog(jobId);
            });
        }

        /// <summary>
        /// Runs the operation through SimpleAsync and repaints only if it raises no exception;
        /// failures open the standard error form, but an RpcException whose decoded code is
        /// SESSION_EXPIRED is not caught and propagates to the caller.
        /// </summary>
        private void WrapOperation(Func<ValueTask> operation)
        {
            try {
                SimpleAsync.Execute(operation);
                UpdateDisplay();
            }
            catch (Exception x) when (!((x is RpcException rpcX && WSErrorDecoder.ExtractCode(rpcX) == WSErrorCode.SESSION_EXPIRED)))
            {
                ErrorMsg.ExceptionForm.Show(FlexiCRMSeverity.Error,
                    FlexiCRMFacilityCode.DbMaintenance, FlexiCRMErrorCode.MaintenanceExecFailed, x);
            }
        }

        /// <summary>
        /// Starts the job on the server, then reloads info and log so the last-run and outcome text
        /// can reflect it.
        /// </summary>
        private void btnRunNow_Click(object sender, EventArgs e)
        {
            WrapOperation(async () =>
            {
                var jobId = new JobId(Job.JobCode);
                
                await DataSetPager.Service.srvStartMaintenanceJob(jobId);
                
                info =
                    (await DataSetPager.Service.srvGetMaintenanceJobInfo(jobId)).First();
                log =
                    await DataSetPager.Service.srvGetMaintenanceJobLog(jobId);
            });
        }

        /// <summary>
        /// Relies on the constructor having already filled info and schedule.
        /// </summary>
        private void MaintenanceJobForm_Load(object sender, EventArgs e)
        {
            this.Text = Job.FullDisplayName;
            UpdateDisplay();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads all three fields; WrapOperation already repaints on success, and the repaint
            // after it runs as well.
            WrapOperation(async () =>
            {
                var jobId = new JobId(Job.JobCode);
            
                info =
                    (await DataSetPager.Service.srvGetMaintenanceJobInfo(jobId)).First();
                schedule =
                    await DataSetPager.Service.srvGetMaintenanceJobSchedule(jobId);
                log =
                    await DataSetPager.Service.srvGetMaintenanceJobLog(jobId);
            });
            
            UpdateDisplay();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check keeps
            // disposal from throwing.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Four stacked rows: description, checkbox with Run now, the info label, then a
        /// right-to-left button row that puts Close at the right with Refresh to its left;
        /// CancelButton makes Esc close the dialog with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel = new TableLayoutPanel();
            lblDescription = new Label();
            lblInfo = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            chkJobEnabled = new CheckBox();
            btnRunNow = new Button();
            flowLayoutPanel2 = new FlowLayoutPanel();
            btnClose = new Button();
            btnRefresh = new Button();
            tableLayoutPanel.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Controls.Add(lblDescription, 0, 0);
            tableLayoutPanel.Controls.Add(lblInfo, 0, 2);
            tableLayoutPanel.Controls.Add(flowLayoutPanel1, 0, 1);
            tableLayoutPanel.Controls.Add(flowLayoutPanel2, 0, 3);
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 4;
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Size = new Size(431, 163);
            tableLayoutPanel.TabIndex = 0;
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.Dock = DockStyle.Fill;
            lblDescription.Location = new Point(3, 3);
            lblDescription.Margin = new Padding(3, 3, 3, 3);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(425, 13);
            lblDescription.TabIndex = 1;
            lblDescription.Text = "Description";
            // 
            // lblInfo
            // 
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.ImeMode = ImeMode.Off;
            lblInfo.Location = new Point(6, 57);
            lblInfo.Margin = new Padding(6, 3, 3, 3);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(422, 65);
            lblInfo.TabIndex = 3;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(chkJobEnabled);
            flowLayoutPanel1.Controls.Add(btnRunNow);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Location = new Point(3, 22);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(425, 29);
            flowLayoutPanel1.TabIndex = 4;
            // 
            // chkJobEnabled
            // 
            chkJobEnabled.AutoSize = true;
            chkJobEnabled.Dock = DockStyle.Fill;
            chkJobEnabled.Location = new Point(3, 3);
            chkJobEnabled.Name = "chkJobEnabled";
            chkJobEnabled.Size = new Size(80, 23);
            chkJobEnabled.TabIndex = 2;
            chkJobEnabled.Text = "Увімкнено";
            chkJobEnabled.UseVisualStyleBackColor = true;
            chkJobEnabled.CheckedChanged += new EventHandler(chkJobEnabled_CheckedChanged);
            // 
            // btnRunNow
            // 
            btnRunNow.Location = new Point(101, 3);
            btnRunNow.Margin = new Padding(15, 3, 3, 3);
            btnRunNow.Name = "btnRunNow";
            btnRunNow.Size = new Size(103, 23);
            btnRunNow.TabIndex = 3;
            btnRunNow.Text = "Виконати зараз";
            btnRunNow.UseVisualStyleBackColor = true;
            btnRunNow.Click += new EventHandler(btnRunNow_Click);
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.Controls.Add(btnClose);
            flowLayoutPanel2.Controls.Add(btnRefresh);
            flowLayoutPanel2.Dock = DockStyle.Fill;
            flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new Point(3, 128);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(425, 32);
            flowLayoutPanel2.TabIndex = 5;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(347, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 2;
            btnClose.Text = "Закрити";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            btnRefresh.Location = new Point(266, 3);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(75, 23);
            btnRefresh.TabIndex = 1;
            btnRefresh.Text = "Оновити";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            // 
            // MaintenanceJobForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = btnClose;
            ClientSize = new Size(431, 162);
            Controls.Add(tableLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MaintenanceJobForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "MaintenanceJobForm";
            Load += new EventHandler(MaintenanceJobForm_Load);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
