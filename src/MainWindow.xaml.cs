/*
 * Main window of a WPF serial-port tool. The constructor sets up the port and hooks the three
 * file-send events to this window's own handlers. If isConnection(false) succeeds, it downloads
 * the config and the driver, then loads sensor types and the localized controls. Changing the
 * language reruns initControl, which picks the Chinese or English JSON resource, deserializes it
 * into the static languageShow, redraws the text and reloads report types. Resizing keeps the
 * right panel and command box sized against a fixed console width.
 */
using iEdge4._0;
using iEdge4.config;
using iEdge4.FileTransmit;
using iEdge4.Serial;
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace iEdge4
{
	/// <summary>
	/// MainWindow.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindow : Window
	{
		// UI
		private const int iOldConsoleWidth = 470;   // 控制台旧宽度
        /// <summary>
        /// Subtracted from the window width on resize: at a width of 1010, panelRight becomes 500
        /// and scrollView and txtCmd become 470.
        /// </summary>
        private const int iAddConsoleWidth = 510;   // 控制台当前宽度
        private const int iAllWidth = 1010;         // 全窗口的宽度

		// 一些按键的控制标志位
		private bool bKeyDowning_F1 = false;

        // UI 显示的颜色
        private readonly Color ReceiveColor = Colors.DarkRed;
		private readonly Color SendColor = Colors.Blue;

        // 数据统计
        private ulong RxCounter = 0;
        private ulong TxCounter = 0;

        private bool IsStart = false;
        private Queue<SerialStreamContent> dataDispQueue = new Queue<SerialStreamContent>();
        private bool HyperTerminalMode = false;
        private SendModeType sendModeType = SendModeType.Normal;
        private string strCFG = "";
        private string WaitSendFileName = Global.ConfigFileName;

        /// <summary>
        /// These are static, so every MainWindow shares them. The language handler sets
        /// m_sensorTypeDataList to null before calling initSensorType again.
        /// </summary>
        private static List<SensorType> m_sensorTypeDataList;
        private static Hashtable m_hashReportTypeToReportDes;
        private static Hashtable m_hashReportDesToReportType;

        private Thread dataStreamDisplayThread;
        public SerialPort serialPort;
        private CSerialDebug sp;

        private TextBoxAppendDel txtReceiveAppend;

        private iEdge4.config.Config config = null;

        public event EventHandler StartTransmitFile;
        public event EventHandler EndTransmitFile;
        public event SendToUartEventHandler SendToUartEvent;

        private DateTime startTime;
		
		// Ymodem Packet
        private FileTransmit.IFileTransmit FileTransProtocol = null;
        private byte[] PacketBuff;

		//ymodem 文件发送控制:
		private readonly int ReTryMax = 10;
		//文件协议类型
		private FileTransmitMode _FileTransMode = FileTransmitMode.ASCII;
        private bool IsShowDataStreamInFileMode = false;
        private int PacketLen = XModem.PacketLen;
		//文件列表的索引, 准备传送的文件为索引指定.
		private int fileIndex=0;
        private int packetNo=0;

		static LanguageShow languageShow;

		//---------------------------------------Ymodem Control--------------------------------------

		public MainWindow()
		{
			// Any exception during setup is only written to Trace. The window still opens, and the
			// steps after the failing one are skipped.
			try
			{
				InitializeComponent();

				InitPort();
				txtReceiveAppend = new TextBoxAppendDel(TextBoxReceiveAppend);

				SendToUartEvent += new SendToUartEventHandler(frmFileSend_SendToUartEvent);
				StartTransmitFile += new EventHandler(frmFileSend_StartTransmitFile);
				EndTransmitFile += new EventHandler(frmFileSend_EndTransmitFile);
				//加载Icon
				this.Icon = new BitmapImage(new Uri(Global.Image_Icon, UriKind.RelativeOrAbsolute));

	
				// 连接设备
                if (isConnection(false))
                {

					// Config and driver are fetched only when the connection check returns true.
					// Otherwise setup goes straight on to sensor types and controls.
					downloadConfig();

					downloadDriver();
				}

				initSensorType();
				initControl();
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		private void Window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
			// Keeps 80 pixels below panelTop for the rest of the layout.
			panelTop.Height = e.NewSize.Height - 80;
			panelTop.Width = e.NewSize.Width;
			panelRight.Width = e.NewSize.Width - iAddConsoleWidth;
			scrollView.Width = e.NewSize.Width - iAddConsoleWidth - 30;
			txtCmd.Width = e.NewSize.Width - iAddConsoleWidth - 30;
		}

		//中英文语言转换
		private void comboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			initControl();

			// Cleared so that initSensorType runs again with the newly chosen language.
			m_sensorTypeDataList = null;

			initSensorType();
		}

		//初始化control
		private void initControl()
		{
			// With no language text, nothing is loaded, and the previous language state stays in
			// place.
			if(this.comboLanguage.Text == "")
			{
				return;
			}
			
			string json = "";
			// Only the exact texts "简体中文" and "English" set the flag and the resource name. Any
			// other text leaves json as it started and still passes it on.
			string language = ((ComboBoxItem)this.comboLanguage.SelectedItem).Content.ToString();
			if(language == null)
			{
				return;
			}
			if(language.Equals("简体中文"))
			{
				bIsChinese = true;
				
				json = Global.Json_Chinese;
			}
			else if(language.Equals("English"))
			{
				bIsChinese = false;

				json = Global.Json_English;
			}

			// 加载语言文件
			initLanguage(json);

			// 加载界面
			switchLanguage();

			// Report types are reloaded after switchLanguage, so they use the language just
			// loaded.
			initReportType();
		}

		//加载语言管理器
		private void initLanguage(string strFileName)
		{
			string json = getJsonByResourceName(strFileName);

			// Replaces the static languageShow that switchLanguage reads from.
			languageShow = JsonConvert.DeserializeObject<LanguageShow>(json);
		}

		//根据文件名读取Json字符串
		private string getJsonByResourceName(string strFileName)
		{
			// The JSON text is looked up by name in the entry assembly's resource set named by
			// Global.Resource.
			Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
			ResourceManager rm = new System.Resources.ResourceManager(Global.Resource, asm);
			return rm.GetString(strFileName);
		}
	}
}
