/*
 * Runs a roulette betting strategy twice in parallel, once on columns and once on dozens, and
 * shows each history in its own DataGridView. NextNumber feeds every spin to ActionOnNumber, first
 * for columns and then for dozens. For each kind, ActionOnNumber settles the previous bet into
 * Bank, records the spin as a three-slot row and adds a grid row through FillNewRow. It then asks
 * CheckPeriodic whether the recent non-zero spins alternate long enough, and builds the next bet
 * into NewBetCol or NewBetDoz. Once armed, a kind bets on every spin, multiplying the stake after
 * each miss until a win resets it.
 */
using OxyPlot;
using OxyPlot.Axes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Rulette
{
    public class JumpingDozenModel : IRouletteStrategyModel, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Increased by one on every NextNumber call.
        /// </summary>
        private int count = 0; //номер крутки ,индекс

        /// <summary>
        /// Set only when CheckPeriodic finds a run, and cleared only when that kind's pending bet
        /// wins; while set, a new bet is built on every spin.
        /// </summary>
        private bool waitForWinCol = false; //ждет выигрыша
        private bool waitForWinDoz = false; //ждет выигрыша

        /// <summary>
        /// Scratch value that ActionOnNumber overwrites with the flag of the kind it is handling.
        /// </summary>
        private bool waitForWin = false; //ждет выигрыша

        private Bet newBetCol = null; //новая ставка
        private Bet newBetDoz = null; //новая ставка

        /// <summary>
        /// Last bet placed for each kind. It is tested against every later spin until it wins, and
        /// its amount is the base for the next stake.
        /// </summary>
        private Bet prevBetCol = null; //предыдущая ставка
        private Bet prevBetDoz = null; //предыдущая ставка
        public string algNameCol
        {
            get { return algName + "_Col"; }
        }
        public string algNameDoz
        {
            get { return algName + "_Doz"; }
        }
        public string AlgName { get { return algName; } }
        public readonly string algName = "JumpingDozen"; //название алгоритма

        private DataGridView dgvCol = new DataGridView();
        private DataGridView dgvDoz = new DataGridView();

        /// <summary>
        /// Each entry is a one-hot int[3]; a zero spin is stored as all zeros, which ArToInt turns
        /// into 111.
        /// </summary>
        public List<int[]> colStat = new List<int[]>(); //статистика выпадения номеров колонок
        //idx 0 - первая колонка
        //idx 1 - вторая колонка
        //idx 2 - третья колонка
        //idx все колонки = 111
        private List<int[]> colStat_woz = new List<int[]>(); //статистика выпадения номеров колонок без зеро

        public List<int[]> dozStat = new List<int[]>(); //статистика выпадения номеров дюжин
        //idx 0 - первая дюжина
        //idx 1 - вторая дюжина
        //idx 2 - третья дюжина
        //idx все дюжины = 111
        private List<int[]> dozStat_woz = new List<int[]>(); //статистика выпадения номеров дюжин без зеро

        private double baseBet = 1; //ставка по умолчанию
        public double Bank { get { return bank; } set { bank = value; OnPropertyChanged(); } }
        private double bank = 0;
        /// <summary>
        /// With baseBet 1, consecutive stakes without a win run 1, 3, 9, 27.
        /// </summary>
        private double progress = 3; //коэфицент увеличения ставки

        private Random rnd = new Random(DateTime.Now.Millisecond);

        /// <summary>
        /// CheckPeriodic randomly adds 0 to 2 to this value, and the sum is how many trailing
        /// non-zero spins must alternate before betting starts.
        /// </summary>
        private int betStartThreshold = 5; //сколько чисел подряд должны быть одинаковыми, чтоб начать ставить

        public int BetStartThreshold
        {
            get { return betStartThreshold; }
            set { betStartThreshold = value; }
        }

        public DataGridView DgvCol
        {
            get { return dgvCol; }
            set { dgvCol = value; }
        }
        public DataGridView DgvDoz
        {
            get { return dgvDoz; }
            set { dgvDoz = value; }
        }

        public Bet NewBetCol { get { return newBetCol; } set { newBetCol = value; } }
        public Bet NewBetDoz { get { return newBetDoz; } set { newBetDoz = value; } }

        private enum dozenType { columns, dozens }

        public event PropertyChangedEventHandler PropertyChanged = null;
        /// <summary>
        /// CallerMemberName fills in the calling member's name, so the Bank setter raises the event
        /// for "Bank".
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        /// <summary>
        /// Each grid starts empty and only FillNewRow adds rows, so row i always shows history
        /// entry i of the matching stat list.
        /// </summary>
        public JumpingDozenModel()
        {
            dgvCol.AllowUserToAddRows = false;
            dgvDoz.AllowUserToAddRows = false;
            dgvCol.AllowUserToDeleteRows = false;
            dgvDoz.AllowUserToDeleteRows = false;


            dgvCol.Columns.Add("col1", "col1");
            dgvCol.Columns.Add("col2", "col2");
            dgvCol.Columns.Add("col3", "col3");

            dgvDoz.Columns.Add("doz1", "doz1");
            dgvDoz.Columns.Add("doz2", "doz2");
            dgvDoz.Columns.Add("doz3", "doz3");
        }

        public object Clone()
        {
            // MemberwiseClone shares every field, so the grids, lists and bets are replaced with
            // copies. The new lists still hold the same int[] instances, and the clone keeps the
            // same Random and PropertyChanged subscribers.
            var copy = this.MemberwiseClone() as JumpingDozenModel;
            copy.dgvCol = RuletteFunctions.CloneDataGridView(this.dgvCol);
            copy.dgvDoz = RuletteFunctions.CloneDataGridView(this.dgvDoz);
            copy.colStat = new List<int[]>(this.colStat);
            copy.colStat_woz = new List<int[]>(this.colStat_woz);
            copy.dozStat = new List<int[]>(this.dozStat);
            copy.dozStat_woz = new List<int[]>(this.dozStat_woz);
            copy.newBetCol = this.newBetCol?.Clone() as Bet;
            copy.prevBetCol = this.prevBetCol?.Clone() as Bet;
            copy.newBetDoz = this.newBetDoz?.Clone() as Bet;
            copy.prevBetDoz = this.prevBetDoz?.Clone() as Bet;
            return copy;
        }

        //последующая крутка сбрасывает ставку если она не выйграла
        public void NextNumber(int number)
        {
            count++;
            ActionOnNumber(dozenType.columns, number);
            ActionOnNumber(dozenType.dozens, number);
        }

        /// <summary>
        /// Handles one kind per call, choosing that kind's fields by type. The steps run in a fixed
        /// order: settle the old bet, record the spin, check for a run, then place a new bet or
        /// clear NewBet.
        /// </summary>
        private void ActionOnNumber(dozenType type, int number)
        {
            Bet prevBet = null;
            Bet retBet = new Bet() { pass = true };
            List<int[]> stat = new List<int[]>();
            List<int[]> stat_woz = new List<int[]>();
            string owner = AlgName;
            switch (type)
            {
                case dozenType.columns: owner = algNameCol; break;
                case dozenType.dozens: owner = algNameDoz; break;
            }
            switch (type)
            {
                case dozenType.columns:
                    prevBet = prevBetCol;
                    retBet = NewBetCol;
                    stat = colStat;
                    stat_woz = colStat_woz;
                    break;
                case dozenType.dozens:
                    prevBet = prevBetDoz;
                    retBet = NewBetDoz;
                    stat = dozStat;
                    stat_woz = dozStat_woz;
                    break;
            }



            //проверяем выйграли ли мы
            if (prevBet != null)
                if (prevBet.isWin(number))
                {
                    // When the bet was placed, Bank was charged betAmount once per entry in
                    // blockNumbers. A stake of 1 on two slots costs 2 and a win returns 3.
                    Bank += prevBet.betAmount * 3;
                    prevBet = null;
                    switch (type)
                    {
                        case dozenType.columns: prevBetCol = null; break;
                        case dozenType.dozens: prevBetDoz = null; break;
                    }

                    waitForWin = false;
                    switch (type)
                    {
                        case dozenType.columns: waitForWinCol = false; break;
                        case dozenType.dozens: waitForWinDoz = false; break;
                    }

                }


            // SpinResult's Column or Dozen value is used directly as an index into a three-slot
            // array, so it must be 0 to 2; zero leaves the row all zeros.
            SpinResult spr = new SpinResult(number);
            int[] ar = new int[3] { 0, 0, 0 };
            if (number != 0)
                switch (type)
                {
                    case dozenType.columns: ar[spr.Column] = 1; break;
                    case dozenType.dozens: ar[spr.Dozen] = 1; break;
                }
            // The same array instance goes into both lists, which CheckPeriodic's LastIndexOf
            // relies on.
            stat.Add(ar);
            if (number != 0)
                stat_woz.Add(ar);

            // The row must exist before CheckPeriodic runs, because CheckPeriodic recolours grid
            // rows up to the newest one.
            FillNewRow(type, stat);

            // Called on every spin, even while already waiting. A false result never clears the
            // flag; only a win does.
            if (CheckPeriodic(stat, type))
                switch (type)
                {
                    case dozenType.columns: waitForWinCol = true; break;
                    case dozenType.dozens: waitForWinDoz = true; break;
                }



            //если алгоритм разрешает, то программа производит последущие шаги - ставки по данному алгоритму

            waitForWin = false;
            switch (type)
            {
                case dozenType.columns: waitForWin = waitForWinCol; break;
                case dozenType.dozens: waitForWin = waitForWinDoz; break;
            }
            if (waitForWin)
            {

                //формирование ставки на нужные поля по алгоритму
                List<int> blockedPlaces = new List<int>();
                // When BetStartThreshold is at least 2, CheckPeriodic returns true only after at
                // least two non-zero entries, so both indices exist.
                int[] Last = stat_woz[stat_woz.Count - 1];
                int[] Prev = stat_woz[stat_woz.Count - 2];

                var indLast = ArToInt(Last);
                var indPrev = ArToInt(Prev);
                // Prev=Last=[0,1,0] gives blocked {0,2}. Prev=[1,0,0] with Last=[0,1,0] gives slot
                // 1 (last hit) and slot 2 (missed by both), also two places.
                if (indLast == indPrev)
                {
                    for (int idx = 0; idx < Last.Length; idx++)
                    {
                        if (Last[idx] == 0)
                            blockedPlaces.Add(idx);
                    }
                }
                else
                {
                    for (int idx = 0; idx < Last.Length; idx++)
                    {
                        if (Last[idx] == 0 & Prev[idx] == 0)
                            blockedPlaces.Add(idx);
                        if (Last[idx] == 1)
                            blockedPlaces.Add(idx);
                    }
                }



                if (blockedPlaces.Count > 0)
                {
                    //коллекция ставок не должна быть пустой
                    {
                        BetType betType = BetType.column;
                        if (type == dozenType.dozens)
                            betType = BetType.dozen;
                        // If the previous bet did not win, prevBet still holds it and the stake is
                        // its amount times progress; after a win prevBet is null and the stake
                        // drops back to baseBet.
                        retBet = new Bet()
                        {
                            betAmount = prevBet == null ? baseBet : prevBet.betAmount * progress,
                            blockNumbers = blockedPlaces,
                            type = betType,
                            owner = owner
                        };
                        switch (type)
                        {
                            case dozenType.columns: NewBetCol = retBet; break;
                            case dozenType.dozens: NewBetDoz = retBet; break;
                        }
                        // Bank is charged when the bet is placed; the payout is added on a later
                        // spin only if isWin holds.
                        Bank -= retBet.betAmount * retBet.blockNumbers.Count;

                        switch (type)
                        {
                            case dozenType.columns: prevBetCol = retBet; break;
                            case dozenType.dozens: prevBetDoz = retBet; break;
                        }
                    }
                }
                else
                {

                    switch (type)
                    {
                        case dozenType.columns: NewBetCol = null; break;
                        case dozenType.dozens: NewBetDoz = null; break;
                    }
                }

            }
            else
            {
               
                switch (type)
                {
                    case dozenType.columns: NewBetCol = null; break;
                    case dozenType.dozens: NewBetDoz = null; break;
                }
            }



        }
        /// <summary>
        /// Returns true when the last numberLimit+2 non-zero entries repeat with period two, as in
        /// A B A B A, and paints those rows' hit cells red.
        /// </summary>
        private bool CheckPeriodic(List<int[]> stat, dozenType t)
        {
            //Лимит выдачи выигрышной ячейки
            int numberLimit = BetStartThreshold; /*сюда добавляется случайнычя часть*/

            // mod is 0 to 100: values 0 to 20 add nothing, 21 to 60 add one, and 61 to 100 add
            // two.
            int mod = rnd.Next(0, 101);
            if (mod > 20)
            {
                if (mod > 20 & mod <= 60)
                    numberLimit++;
                else if (mod > 60)
                {
                    numberLimit++;
                    numberLimit++;
                }

            }

            //из статистики удаляем записи с нулями, такие как 111
            List<int[]> Statistic = new List<int[]>();
            foreach (var s in stat)
                if (ArToInt(s) != 111)
                    Statistic.Add(s);

            // With threshold 5 and no random addition, numberLimit becomes 3. This needs 5 entries
            // and compares num with num-2, num-1 with num-3, and num-2 with num-4.
            numberLimit -= 2; // минус 2 в связи с особенностью алгоритма
            int num = Statistic.Count - 1;
            if (Statistic.Count < (numberLimit + 2)) return false; //выходим если не достаточно событий для проверки
            for (int i = 0; i < numberLimit; i++) //проверка нужного события
            {
                int ind = ArToInt(Statistic[num - i]);
                int indNext = ArToInt(Statistic[num - i - 2]);

                if (ind != indNext)
                    return false;
            }
            // Grid rows follow the unfiltered history, so colouring starts at the row of the run's
            // earliest entry; zero rows inside the run hold no 1 and stay grey.
            var dgv = DgvCol;
            if (t == dozenType.dozens) dgv = DgvDoz;
            //выставляем цвета совпадающих ячеек
            for (int i = stat.LastIndexOf(Statistic[num - numberLimit - 1]); i < stat.Count; i++)
                foreach (DataGridViewCell cell in dgv.Rows[i].Cells)
                {
                    // The cast holds because FillNewRow stores boxed ints in all three cells.
                    if (cell.ColumnIndex < 3 && (int)cell.Value == 1)
                        cell.Style.BackColor = System.Drawing.Color.Red;
                }

            return true;
        }


        /// <summary>
        /// Appends one grid row for the newest history entry, shades zeros light grey and the hit
        /// slot green-yellow, and scrolls to that row.
        /// </summary>
        private void FillNewRow(dozenType t, List<int[]> stat)
        {
            var dgv = DgvCol;
            if (t == dozenType.dozens) dgv = DgvDoz;

            // Запись в таблицу времени и данных
            int rowIndex = dgv.Rows.Add();
            DataGridViewRow row = dgv.Rows[rowIndex];

            // Добавление в строку порядкового номера
            row.HeaderCell.Value = rowIndex.ToString();

            // Заполнение строки входными значениями полей
            row.Cells[0].Value = stat[rowIndex][0];
            row.Cells[1].Value = stat[rowIndex][1];
            row.Cells[2].Value = stat[rowIndex][2];

            foreach (DataGridViewCell cell in row.Cells)
                if (cell.Value != null)
                {
                    if ((int)cell.Value == 0)
                        cell.Style.BackColor = System.Drawing.Color.LightGray;
                    if ((int)cell.Value == 1)
                        cell.Style.BackColor = System.Drawing.Color.GreenYellow;
                }

            // Прокрутка окна к концу
            dgv.FirstDisplayedScrollingRowIndex = rowIndex;
        }

        /// <summary>
        /// Encodes a three-slot array as 111 + a0 + 10·a1 + 100·a2. This gives [1,0,0] as 112,
        /// [0,1,0] as 121, [0,0,1] as 211, and an all-zero row as 111.
        /// </summary>
        private int ArToInt(int[] Ar)
        {
            var sum = 111;
            var factor = 1;
            foreach (var i in Ar)
            {
                sum += i * factor;
                factor = factor * 10;
            }
            return sum;
        }
    }
}
