/*
 * Runs a roulette betting strategy that is fed one spun number at a time through NextNumber. Each
 * call settles the previous bet against the new number and adjusts Bank. On a loss it searches
 * VelvovanTabs.logs for the offset ("logbase") whose sample around the previous number contains
 * the new one. Once the absolute logbase has held for Prms.LenghtOfLogoStable turns, it shifts the
 * new number by that offset, expands the result into wheel neighbours of its terminals and bets on
 * them, with an optional progression stake. Every step is reported by assigning InfoString, while
 * state carries between calls in the histories, prevBet, curentLog and progressionIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Rulette
{ 
    /// <summary>
    /// All strategy state lives in instance fields, so one instance follows one sequence of spins;
    /// Clone gives a copy whose histories and bets can advance separately.
    /// </summary>
    public class Velvovan_Model : IRouletteStrategyModel, ICloneable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Every number passed to NextNumber, in order; the entry before the last is the previous
        /// spin used for the logbase search.
        /// </summary>
        private List<int> hystory = new List<int>();
        private string infoString = "";
        private string algName = "Velvovan";
        /// <summary>
        /// One logbase per settled turn, starting from the second call; isLogoBaseStable reads the
        /// tail of this list.
        /// </summary>
        private List<int> logoBaseHystory = new List<int>();
        /// <summary>
        /// Stake multipliers indexed by progressionIndex, used only when Prms.ProgressEnable is
        /// set.
        /// </summary>
        private int[] progressionAr = Progression.Fibonachi_Hard;

        private VelvovanPrms prms = new VelvovanPrms();
        public VelvovanPrms Prms
        {
            get { return prms; }
            set { prms = value; }
        }
        private VelvovanInfoToShow info = new VelvovanInfoToShow();
        public VelvovanInfoToShow Info
        {
            get { return info; }
            set { info = value; }
        }
        /// <summary>
        /// Works as a message stream: each assignment overwrites the previous text and raises
        /// PropertyChanged, so a handler must read the value on every notification to catch every
        /// line.
        /// </summary>
        public string InfoString
        {
            get { return infoString; }
            set
            {
                infoString = value;
                OnPropertyChanged("InfoString");
            }
        }


        private double bank;
        public double Bank
        {
            get { return bank; }
            // Bank is debited when a bet is placed and credited when that bet is settled on the
            // following call.
            set { bank = value;  OnPropertyChanged("Bank"); }
        }

        private Bet currentBet;
        public Bet CurrentBet
        {
            get { return currentBet; }
            set { currentBet = value;  OnPropertyChanged("CurrentBet"); }
        }

        public string AlgName
        {
            get { return algName; }
            set { algName = value; }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName]string prop = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }


        /// <summary>
        /// The bet placed on the previous call; it is settled against the next number and is null
        /// only before the first call.
        /// </summary>
        private Bet prevBet;
        /// <summary>
        /// Number of NextNumber calls so far, shown as the turn number.
        /// </summary>
        public int count;
        /// <summary>
        /// Logbase from the most recent losing turn; a winning turn reuses it unchanged.
        /// </summary>
        private int curentLog;
        /// <summary>
        /// Order per call: record the number, take stability from the logbase history as it stood
        /// before this turn, settle prevBet, append this turn's logbase, then build and pay for the
        /// new bet. On the first call there is no prevBet, logbase stays 0 and only a pass bet is
        /// made.
        /// </summary>
        public void NextNumber(int number)
        {
            
            count++;

            hystory.Add(number);

            InfoString = Environment.NewLine + "================ Выпало число " + number.ToString() + ". Ход №" + count.ToString() + "================" ;

            int logbase = 0;
            // Evaluated before the append further down, so the decision rests only on the logbases
            // of earlier turns.
            bool isLogoBaseIsStable = isLogoBaseStable();


            if (prevBet != null)
            {
                if (prevBet.isWin(number))
                {
                    // A straight number pays 36 times the stake, stake included; e.g. betAmount 2
                    // adds 72, while the bet already cost 2 per covered number when placed.
                    Bank += prevBet.betAmount * 36; 
                    logbase = curentLog;
                    InfoString = "Ставка выыиграла. логобаза остается прежней (" + curentLog.ToString() + ")";

                    // A win puts the progression back to its first coefficient.
                    if (Prms.ProgressEnable)
                    {
                        progressionIndex = 0;
                        InfoString = "Прогрессия обнуляется";
                        InfoString = "Коффициент прогрессии = " + progressionAr[progressionIndex];
                    }

                }
                else
                {
                    // prevBet exists only from the second call on, when the history already holds
                    // at least two numbers.
                    if (hystory.Count >= 2)
                    {
                        var prevNumber = hystory[hystory.Count - 2];

                        InfoString = "Ставка не выиграла. расчитываем новую логобазу";
                        // A result of 0 means no candidate offset matched, which blocks betting on
                        // this turn.
                        logbase = GetLogBase(number, prevNumber);
                        Info.Log = logbase;
                        curentLog = logbase;
                        InfoString = "Новая логобаза : " + curentLog.ToString();

                        // The progression advances only on a loss while the logbase is stable;
                        // after the last coefficient it starts again from index 0.
                        if (Prms.ProgressEnable & isLogoBaseIsStable)
                        {
                            progressionIndex++;

                            if (progressionIndex >= progressionAr.Length)
                            {
                                InfoString = "Прогрессия обнуляется из-за завершения цикла";
                                progressionIndex = 0;
                            }

                            InfoString = "Коффициент прогрессии = " + progressionAr[progressionIndex];
                        }
                    }
                }

                // A win appends the unchanged curentLog, a loss appends the newly found logbase or
                // 0.
                logoBaseHystory.Add(logbase);
            }
           
            // Default pass bet, kept whenever the conditions below are not met.
            CurrentBet = new Bet()
            {
                pass = true,
                owner = AlgName,
                type = BetType.number,
            };

            // Needs both a stable run of equal absolute logbases and a nonzero logbase this turn;
            // the sign of logbase is kept, so the shift can go downward.
            if (isLogoBaseIsStable && logbase != 0)
            {
                InfoString = "Расчитываем номера для ставок но логобазе " + logbase.ToString();

                int imNumber = number + logbase;

                InfoString = "Мнимый номер : " + number.ToString() + " + " + logbase.ToString() + " = " + imNumber.ToString();

                // A single ±36 shift keeps the target in 0..36, which VelvovanTabs.terminals is
                // indexed by. For example, 30 + 10 = 40 becomes 4, and 2 - 5 = -3 becomes 33.
                if (imNumber < 0)
                {
                    imNumber += 36;
                    InfoString = "мнимый номер меньшще нуля, прибавляем 36 : " + imNumber.ToString();
                }
                if (imNumber > 36)
                {
                    imNumber -= 36;
                    InfoString = "мнимый номер больше 36, вычитаем 36 : " + imNumber.ToString();
                }
                   

                // The numbers to cover come from the terminals of the wrapped imaginary number and
                // their wheel neighbours.
                int[] primeTotal = GetTerminalsNeighbors(imNumber);

                InfoString = "Список номеров для ставок : " + BARtoSTR(primeTotal);

                List<int> primeTotalList = new List<int>();
                primeTotalList.AddRange(primeTotal);


                // Stake per covered number is the current progression coefficient, or 1 without
                // progression.
                CurrentBet = new Bet()
                {
                    betAmount = Prms.ProgressEnable ? progressionAr[progressionIndex] : 1,
                    blockNumbers = primeTotalList,
                    type = BetType.number,
                    owner = AlgName,
                };
            }

            // Cost is the stake per number times the covered numbers; e.g. coefficient 3 on 14
            // numbers debits 42.
            Bank -= CurrentBet.betAmount * CurrentBet.blockNumbers.Count;

            // Kept so the next call can settle it.
            prevBet = CurrentBet;

        }

        /// <summary>
        /// Stable means the last Prms.LenghtOfLogoStable entries share the absolute value of the
        /// newest one; e.g. with length 3, the tail 5,-5,5 is stable and 5,4,5 is not. Fewer
        /// entries than that length count as unstable.
        /// </summary>
        private bool isLogoBaseStable()
        {
            if (logoBaseHystory.Count < Prms.LenghtOfLogoStable)
            {
                InfoString = "Не достаточно данных для расчета стабильности логобазы";
                return false;
            }

            // At i = 0 the newest entry is compared with itself, so in effect the newest is
            // checked against the previous length minus one entries.
            for (int i = 0; i < Prms.LenghtOfLogoStable; i++)
            {
                int currentLogBase = logoBaseHystory[(logoBaseHystory.Count - 1)];
                int nLogBase = logoBaseHystory[(logoBaseHystory.Count - 1) - i];
                
                if (Math.Abs(currentLogBase) != Math.Abs(nLogBase))
                {
                    InfoString = "Логобаза не стабильна.";
                    return false;
                }
            }

            InfoString = "Логобаза стабильна " + Prms.LenghtOfLogoStable + " ходов подряд";
            return true;
        }

        /// <summary>
        /// Tries each VelvovanTabs.logs entry in order and returns the first whose sample around
        /// prvNumber + log contains curNumber, or 0 if none does. logs needs at least one entry,
        /// because the first is read before the loop condition is checked.
        /// </summary>
        public int GetLogBase(int curNumber, int prvNumber)
        {
            int i = 0;
            do
            {
                var log = VelvovanTabs.logs[i];

                InfoString = "Пробуем логобазу : " + log.ToString();

                int prime = prvNumber + log;

                InfoString = "Расчет мнимого номера : " + prvNumber.ToString() + " + " + log.ToString() + " = " + prime.ToString();

                // Same single ±36 wrap as in NextNumber, keeping prime usable as an index into
                // terminals.
                if (prime < 0)
                {
                    prime += 36;
                    InfoString = "мнимый номер меньшще нуля, прибавляем 36 : " + prime.ToString();
                }
                if (prime > 36)
                {
                    prime -= 36;
                    InfoString = "мнимый номер больше 36, вычитаем 36 : " + prime.ToString();
                }

                
                // With zero-zone checking on, a candidate whose imaginary number falls in
                // zero_zone is skipped without building a sample.
                if (Prms.CheckZeroZone && VelvovanTabs.zero_zone.Contains(prime))
                {
                    InfoString = "Мнимое число попадеет в нуль-зону";
                    i++;
                    continue;
                }

                int[] terminaltotal = VelvovanTabs.terminals[prime];

                InfoString = "Определены терминалы : " + BARtoSTR(terminaltotal);

                int terminalsCount = terminaltotal.Length;

                List<int> primeTotal = new List<int>();

                // Sample by terminal count: one terminal gives that terminal and prime itself with
                // three wheel neighbours each side, two give each terminal with three, four give
                // each with one. Any other count leaves the sample empty, so that candidate cannot
                // match.
                switch (terminalsCount)
                {
                    case 1:
                        {
                            int[] zone = new int[] { terminaltotal[0], prime };

                            foreach (var term in zone)
                            {
                                int[] box = GetNeighboringNumbers(term, 3);

                                foreach (var numb in box)
                                {
                                    if (!primeTotal.Contains(numb))
                                        primeTotal.Add(numb);
                                }
                            }
                        }
                        break;
                    case 2:
                        {
                            for (int j = 0; j < terminalsCount; j++)
                            {
                                int[] terminals = GetNeighboringNumbers(terminaltotal[j], 3);
                                foreach (var term in terminals)
                                {
                                    if (!primeTotal.Contains(term))
                                        primeTotal.Add(term);
                                }
                            }
                        }
                        break;
                    case 4:
                        {
                            for (int j = 0; j < terminalsCount; j++)
                            {
                                int[] terminals = GetNeighboringNumbers(terminaltotal[j], 1);

                                foreach (var term in terminals)
                                {
                                    if (!primeTotal.Contains(term))
                                        primeTotal.Add(term);
                                }
                            }
                        }
                        break;
                }


                InfoString = "Выборка номеров : " + BARtoSTR(primeTotal.ToArray());

                // Only membership of the current spin matters; the first matching candidate wins
                // even if later ones would match too.
                if (primeTotal.Contains(curNumber))
                {
                    InfoString = "Текущий номер (" + curNumber.ToString() + ") попал в выборку. Принмаем логобазу " + log.ToString();
                    return log;
                }
                else
                {
                    InfoString = "Текущий номер не попал в выборку, продолжаем перебор логобазы.";
                    i++;
                }
            } while (i < VelvovanTabs.logs.Length);

            InfoString = "Логобаза не найдена";

            return 0;
        }

        /// <summary>
        /// Formats as "(count)[a,b,]" with a comma after every item; null or empty input gives an
        /// empty string. E.g. {4,19} gives "(2)[4,19,]".
        /// </summary>
        public static string BARtoSTR(int[] ar)
        {
            if (ar == null) return "";
            if (ar.Length == 0) return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("(" + ar.Length + ")[");
            foreach (var item in ar)
            {
                sb.Append(item + ",");
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Writes the row count, then each row on its own line as "index. " plus its single-row
        /// form and a comma, closing with "]"; null or empty gives "".
        /// </summary>
        public static string BARtoSTR(int[][] ar)
        {
            if (ar == null) return "";
            if (ar.Length == 0) return "";

            StringBuilder sb = new StringBuilder();

            sb.Append("(" + ar.Length + ")");

            int i = 0;
            foreach (var line in ar)
            {
                sb.AppendLine();
                sb.Append(i + ". " + BARtoSTR(line) + ",");

                i++;
            }

            sb.Append("]");
            return sb.ToString();
        }


        /// <summary>
        /// Builds the bet numbers around the imaginary number and publishes its terminals through
        /// Info.Terminals. Unlike the sample in GetLogBase, the two- and four-terminal cases also
        /// add numb with one neighbour each side. Duplicates are dropped and numbers keep their
        /// order of first appearance.
        /// </summary>
        private int[] GetTerminalsNeighbors(int numb)
        {
            int[] list = VelvovanTabs.terminals[numb];

            Info.Terminals = list;
            InfoString = "Терминалы для номера " + numb.ToString() + " : " + BARtoSTR(list);


            int terminalLng = list.Length;

            List<int> primeTotal = new List<int>();

            switch (terminalLng)
            {
                case 1:

                    {
                        int[] zone = new int[] { list[0], numb };
                        foreach (var term in zone)
                        {
                            int[] box = GetNeighboringNumbers(term, 3);

                            foreach (var primeNumbers in box)
                            {
                                if (!primeTotal.Contains(primeNumbers))
                                    primeTotal.Add(primeNumbers);
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        for (int i = 0; i < list.Length; i++)
                        {
                            

                            int[] terminals = GetNeighboringNumbers(list[i], 3);
                            foreach (var term in terminals)
                            {
                                if (!primeTotal.Contains(term))
                                    primeTotal.Add(term);
                            }
                        }

                        int[] boxLast = GetNeighboringNumbers(numb, 1);
                        foreach (var primeNumbers in boxLast)
                        {
                            if (!primeTotal.Contains(primeNumbers))
                                primeTotal.Add(primeNumbers);
                        }
                    }
                    break;
                case 4:
                    {
                        for (int i = 0; i < list.Length; i++)
                        {
                            int[] terminals = GetNeighboringNumbers(list[i], 1);


                            foreach (var term in terminals)
                            {
                                if (!primeTotal.Contains(term))
                                    primeTotal.Add(term);
                            }
                        }

                        int[] boxLast = GetNeighboringNumbers(numb, 1);
                        foreach (var primeNumbers in boxLast)
                        {
                            if (!primeTotal.Contains(primeNumbers))
                                primeTotal.Add(primeNumbers);
                        }
                    }
                    break;
            }

            return primeTotal.ToArray();
        }

        /// <summary>
        /// Returns 2·n+1 numbers from VelvovanTabs.ruletteWheel in wheel order, centred on number
        /// and wrapping at both ends; e.g. n = 3 gives the pocket three places before through three
        /// after. The number must be on the wheel, otherwise IndexOf yields -1 as the centre.
        /// </summary>
        private int[] GetNeighboringNumbers(int number, int neighborsCount)
        {
            InfoString = "Получаем по " + neighborsCount.ToString() + " номеров с каждой стороны для терминала " + number.ToString();


            int[] ret = new int[(1 + neighborsCount * 2)];

            int idx = Array.IndexOf(VelvovanTabs.ruletteWheel, number);

            for (int i = 0; i < ret.Length; i++)
            {
                int curIdx = idx - neighborsCount + i;
                // One wrap suffices while neighborsCount does not exceed the wheel length.
                if (curIdx < 0) curIdx += VelvovanTabs.ruletteWheel.Length;
                if (curIdx >= VelvovanTabs.ruletteWheel.Length) curIdx -= VelvovanTabs.ruletteWheel.Length;

                ret[i] = VelvovanTabs.ruletteWheel[curIdx];
            }

            InfoString = BARtoSTR(ret);

            return ret;
        }

        /// <summary>
        /// Position in progressionAr: reset on a win, advanced on a stable loss, wrapped to 0 past
        /// the end.
        /// </summary>
        private int progressionIndex = 0;



        /// <summary>
        /// MemberwiseClone copies fields shallowly, so both histories and both bets are duplicated
        /// afterwards; Prms, Info, progressionAr and the PropertyChanged subscribers stay shared
        /// with the original.
        /// </summary>
        public object Clone()
        {
            var copy = (Velvovan_Model)this.MemberwiseClone();

            copy.logoBaseHystory = new List<int>(this.logoBaseHystory);
            copy.hystory = new List<int>(this.hystory);
            copy.prevBet = this.prevBet?.Clone() as Bet;
            copy.currentBet = this.currentBet?.Clone() as Bet;
            return copy;

        }



        /// <summary>
        /// Reports every stored logbase, in turn order, as a single InfoString message.
        /// </summary>
        public void ShowLogoBaseHystory()
        {
            InfoString = "Исторя логобаз: " + BARtoSTR(logoBaseHystory.ToArray()) ;
        }
    }
}
