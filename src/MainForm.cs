/*
 * Builds the main WinForms window, where each roulette number typed in is passed to two strategy
 * models, JumpingDozenModel and Velvovan_Model. EnterNumber checks the input, calls NextNumber on
 * each model in array order, then rebuilds the state text, and only then raises NumberEntered.
 * Because of that order, listeners such as the mini-field window read CurrentBets only after every
 * model has processed the spin. The models array and CurrentBets are the only ways other code
 * reaches the shared model instances.
 */
using System.Windows.Forms;
using OxyPlot;
using OxyPlot.Series;
using Timers = System.Timers;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System;
using System.Text;

namespace Rulette
{
	public partial class MainForm : Form
	{
		private readonly JumpingDozenModel jumpingDozen = new JumpingDozenModel();
		private readonly Velvovan_Model velvovan = new Velvovan_Model();
		private readonly IRouletteStrategyModel[] models;

		private readonly TextBox spinBox = new TextBox() { Name = "spinBox" };
		private readonly Label messageLabel = new Label() { Name = "messageLabel", AutoSize = true };
		private readonly Label stateLabel = new Label() { Name = "stateLabel", AutoSize = true, Dock = DockStyle.Top };
		private readonly TextBox logBox = new TextBox() { Name = "logBox", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

		/// <summary>
		/// Raised after each spin has been handed to the models.
		/// </summary>
		public event EventHandler NumberEntered;

		/// <summary>
		/// The bets to place now; null or a pass bet means no bet.
		/// </summary>
		public Bet[] CurrentBets
		{
			get { return new Bet[] { jumpingDozen.NewBetCol, jumpingDozen.NewBetDoz, velvovan.CurrentBet }; }
		}

		public MainForm()
		{
			// This must be assigned before the ShowState call at the end of the constructor, which
			// loops over the array.
			models = new IRouletteStrategyModel[] { jumpingDozen, velvovan };
			Text = "Rulette";
			Width = 1100;
			Height = 700;

			var spinButton = new Button() { Name = "spinButton", Text = "Ввод" };
			spinButton.Click += (s, e) => EnterNumber();
			// Setting AcceptButton makes the Enter key run EnterNumber, just as a click would.
			AcceptButton = spinButton;
			var threshold = new NumericUpDown() { Value = jumpingDozen.BetStartThreshold, Minimum = 2, Width = 50 };
			// Each edit writes the new threshold straight into the model.
			threshold.ValueChanged += (s, e) => jumpingDozen.BetStartThreshold = (int)threshold.Value;
			var historyButton = new Button() { Text = "История логобаз", AutoSize = true };
			historyButton.Click += (s, e) => velvovan.ShowLogoBaseHystory();
			var miniFieldButton = new Button() { Text = "Мини-поле", AutoSize = true };
			miniFieldButton.Click += MiniFieldButton_Click;
			var top = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
			top.Controls.AddRange(new Control[] { spinBox, spinButton, new Label() { Text = "Порог JumpingDozen:", AutoSize = true }, threshold, historyButton, miniFieldButton, messageLabel });

			velvovan.PropertyChanged += (s, e) =>
			{
				// Only changes to InfoString are logged, and each new value becomes one line of
				// the log.
				if (e.PropertyName == "InfoString")
					logBox.AppendText(velvovan.InfoString + Environment.NewLine);
			};
			var right = new Panel() { Dock = DockStyle.Fill };
			// Docking follows reverse add order, so stateLabel, added last, sits on top, the
			// PropertyGrid goes below it, and logBox fills the space that is left.
			right.Controls.Add(logBox);
			right.Controls.Add(new PropertyGrid() { SelectedObject = velvovan.Prms, Dock = DockStyle.Top, Height = 130, HelpVisible = false, ToolbarVisible = false });
			right.Controls.Add(stateLabel);

			// Controls fill the cells in the order they are added: the column grid, then the dozen
			// grid, then the right panel, at 25%, 25% and 50% width.
			var table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 3 };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			jumpingDozen.DgvCol.Name = "DgvCol";
			jumpingDozen.DgvDoz.Name = "DgvDoz";
			foreach (var dgv in new[] { jumpingDozen.DgvCol, jumpingDozen.DgvDoz })
			{
				dgv.Dock = DockStyle.Fill;
				dgv.ReadOnly = true;
				dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
				table.Controls.Add(dgv);
			}
			table.Controls.Add(right);

			Controls.Add(table);
			Controls.Add(top);
			ActiveControl = spinBox;
			ShowState();
		}

		private void EnterNumber()
		{
			int number;
			spinBox.Focus();
			// Any text that is not an integer from 0 to 36, such as "37" or "abc", only sets the
			// message, and no model sees it.
			if (!int.TryParse(spinBox.Text, out number) || number < 0 || number > 36)
			{
				messageLabel.Text = "Введите целое число от 0 до 36";
				return;
			}
			messageLabel.Text = "";
			foreach (var model in models)
				model.NextNumber(number);
			spinBox.Clear();
			ShowState();
			// This is raised last so that handlers see the bets and banks as they are after the
			// spin.
			NumberEntered?.Invoke(this, EventArgs.Empty);
		}

		private void ShowState()
		{
			var sb = new StringBuilder();
			foreach (var model in models)
				sb.AppendLine(model.AlgName + ": банк " + model.Bank);
			// The property builds a new three-entry array on each read, and null or pass entries
			// are skipped.
			foreach (var bet in CurrentBets)
				if (bet != null && !bet.pass)
					sb.AppendLine(bet.owner + ": " + bet.type + " " + Velvovan_Model.BARtoSTR(bet.blockNumbers.ToArray()) + " по " + bet.betAmount);
			sb.AppendLine("Логобаза: " + velvovan.Info.Log + ", терминалы: " + Velvovan_Model.BARtoSTR(velvovan.Info.Terminals));
			stateLabel.Text = sb.ToString();
		}

		// Единственное место, где назван тип WPF: под Mono окно мини-поля не открывается.
		private void MiniFieldButton_Click(object sender, EventArgs e)
		{
			new MiniField(this).Show();
		}
	}
}
