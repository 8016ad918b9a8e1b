using Obsalin.Shared;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmPropertypalCom
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.Category = new UIComboBox();
            this.LimitResults = new UITextBox();
            this.SaveToList = new UIComboBox();
            this.BtnAddList = new UISymbolButton();
            this.BtnRefreshList = new UISymbolButton();
            this.BtnProses = new UISymbolButton();
            this.BtnContinue = new UISymbolButton();
            this.BtnOtherOptions = new UISymbolButton();
            this.BtnActions = new UISymbolButton();
            this.BtnExportToExcel = new UISymbolButton();
            this.Progres = new ProgressBar();
            this.Waiting = new UILabel();
            this.Result = new ResultGrid();
            this.TimerWaiting = new Timer(this.components);
            this.timerSaveSetting = new Timer(this.components);
            this.timerSaveToDb = new Timer(this.components);
            this.SuspendLayout();
            this.Category.Items.AddRange(new object[] { "property-for-sale", "property-to-rent" });
            this.Category.Location = new Point(12, 12);
            this.Category.Name = "Category";
            this.Category.Size = new Size(180, 24);
            this.Category.Text = "property-for-sale";
            this.LimitResults.Location = new Point(200, 12);
            this.LimitResults.Name = "LimitResults";
            this.LimitResults.Size = new Size(60, 24);
            this.SaveToList.Location = new Point(270, 12);
            this.SaveToList.Name = "SaveToList";
            this.SaveToList.Size = new Size(160, 24);
            this.BtnAddList.Location = new Point(436, 12);
            this.BtnAddList.Name = "BtnAddList";
            this.BtnAddList.Size = new Size(30, 24);
            this.BtnAddList.Text = "+";
            this.BtnRefreshList.Location = new Point(472, 12);
            this.BtnRefreshList.Name = "BtnRefreshList";
            this.BtnRefreshList.Size = new Size(70, 24);
            this.BtnRefreshList.Text = "Refresh";
            this.BtnProses.Location = new Point(12, 44);
            this.BtnProses.Name = "BtnProses";
            this.BtnProses.Size = new Size(100, 30);
            this.BtnProses.Click += new EventHandler(this.BtnProses_Click);
            this.BtnContinue.Location = new Point(118, 44);
            this.BtnContinue.Name = "BtnContinue";
            this.BtnContinue.Size = new Size(100, 30);
            this.BtnContinue.Text = "Continue";
            this.BtnContinue.Visible = false;
            this.BtnContinue.Click += new EventHandler(this.BtnContinue_Click);
            this.BtnOtherOptions.Location = new Point(224, 44);
            this.BtnOtherOptions.Name = "BtnOtherOptions";
            this.BtnOtherOptions.Size = new Size(110, 30);
            this.BtnOtherOptions.Text = "Other options";
            this.BtnOtherOptions.Click += new EventHandler(this.BtnOtherOptions_Click);
            this.BtnActions.Location = new Point(340, 44);
            this.BtnActions.Name = "BtnActions";
            this.BtnActions.Size = new Size(90, 30);
            this.BtnActions.Text = "Actions";
            this.BtnExportToExcel.Location = new Point(436, 44);
            this.BtnExportToExcel.Name = "BtnExportToExcel";
            this.BtnExportToExcel.Size = new Size(120, 30);
            this.BtnExportToExcel.Text = "Export to Excel";
            this.BtnExportToExcel.Visible = false;
            this.BtnExportToExcel.Click += new EventHandler(this.BtnExportToExcel_Click);
            this.Progres.Location = new Point(12, 82);
            this.Progres.Name = "Progres";
            this.Progres.Size = new Size(400, 20);
            this.Progres.Visible = false;
            this.Waiting.Location = new Point(420, 82);
            this.Waiting.Name = "Waiting";
            this.Waiting.Size = new Size(200, 20);
            this.Waiting.Visible = false;
            this.Result.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Result.Location = new Point(12, 110);
            this.Result.Name = "Result";
            this.Result.Size = new Size(776, 378);
            this.TimerWaiting.Tick += new EventHandler(this.TimerWaiting_Tick);
            this.timerSaveSetting.Interval = 60000;
            this.timerSaveSetting.Tick += new EventHandler(this.timerSaveSetting_Tick);
            this.timerSaveToDb.Interval = 60000;
            this.timerSaveToDb.Tick += new EventHandler(this.timerSaveToDb_Tick);
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.Category);
            this.Controls.Add(this.LimitResults);
            this.Controls.Add(this.SaveToList);
            this.Controls.Add(this.BtnAddList);
            this.Controls.Add(this.BtnRefreshList);
            this.Controls.Add(this.BtnProses);
            this.Controls.Add(this.BtnContinue);
            this.Controls.Add(this.BtnOtherOptions);
            this.Controls.Add(this.BtnActions);
            this.Controls.Add(this.BtnExportToExcel);
            this.Controls.Add(this.Progres);
            this.Controls.Add(this.Waiting);
            this.Controls.Add(this.Result);
            this.Name = "FrmPropertypalCom";
            this.Text = "Leads";
            this.Load += new EventHandler(this.FrmPropertypalCom_Load);
            this.ResumeLayout(false);
        }

        private UIComboBox Category;
        private UITextBox LimitResults;
        private UIComboBox SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;
        private UISymbolButton BtnProses;
        private UISymbolButton BtnContinue;
        private UISymbolButton BtnOtherOptions;
        private UISymbolButton BtnActions;
        private UISymbolButton BtnExportToExcel;
        private ProgressBar Progres;
        private UILabel Waiting;
        private ResultGrid Result;
        private Timer TimerWaiting;
        private Timer timerSaveSetting;
        private Timer timerSaveToDb;
    }
}
