using System.Windows.Forms;
using OxyPlot;
using OxyPlot.Series;
using Timers = System.Timers;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;

namespace Rulette
{
	public partial class MainForm : Form
	{
	
	}
}
