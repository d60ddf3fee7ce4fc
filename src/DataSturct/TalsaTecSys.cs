/*
 * Holds application-wide settings as static fields that every caller shares: the theme, software
 * type, directories, the project task, the coordinate system, the display config and the dog
 * control. Field initializers run once, on first use of the class. The project path is the one
 * value with change notification: its setter raises CurrentProjectChanged only when the path
 * really differs. Subscribers are added and removed through a lock-free compare-exchange loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TelveVik.Controls;
using WeifenLuo.WinFormsUI.Docking;
using TelveVik.FunctionClass;


namespace TelveVik.DataSturct
{
    /// <summary>
    /// 海测软件系统变量
    /// </summary>
    public static class TalsaTecSys
    {
        /// <summary>
        /// 软件主题设置
        /// </summary>
        public static ThemeStyle themestyle = ThemeStyle.GetDayThemeStyle();

        /// <summary>
        /// 软件类型
        /// </summary>
        public static TalsaTecType SoftwareType = TalsaTecType.Survey;

        /// <summary>
        /// 大地版软件类型
        /// </summary>
        public static TalsaTecSysDsg SoftwareTypeDsg = TalsaTecSysDsg.None;

        /// <summary>
        /// 软件版本
        /// </summary>
        public static string SoftwareVersion = "";

        /// <summary>
        /// 工程列表文件目录
        /// </summary>
        public static string ProjectsDirectoy = "";
        /// <summary>
        /// 工程列表文件存放路径
        /// </summary>
        public static string ProjectsTabFilePath = "";
        /// <summary>
        /// 工程路径
        /// </summary>
        private static string currentProjectPath = "";
        /// <summary>
        /// 当前工程路径更改事件
        /// </summary>
        private static EventHandler currentProjectChanged = null;
        /// <summary>
        /// 坐标系统目录
        /// </summary>
        public static string GeoPathDirectoy = "";
        /// <summary>
        /// 坝体文件路径
        /// </summary>
        public static string DefaultDamPath = "";
        /// <summary>
        /// 默认船形文件路径
        /// </summary>
        public static string DefaultShipFile = "";
        /// <summary>
        /// 椭球信息文件路径
        /// </summary>
        public static string EllipseFilePath = "";

        /// <summary>
        /// Created during type initialization, so this one instance is shared by all code until
        /// something replaces it.
        /// </summary>
        public static TalsaTecTask ProjectTask = new TalsaTecTask();

        public static TalsaTecCoord CurrentCoord = new TalsaTecCoord();
        /// <summary>
        /// Unlike its neighbours this starts as null, so readers must handle null until something
        /// assigns it.
        /// </summary>
        public static DisplayConfig CurrentDisplayConfig = null;
        /// <summary>
        /// 当前后备箱控制类
        /// </summary>
        public static DogControl CurrentDog = new DogControl();

        /// <summary>
        /// 当前工程路径
        /// </summary>
        public static string CurrentProjectPath
        {
            get { return currentProjectPath; }
            set
            {
                // String == compares contents, so assigning an equal path, for example "" to the
                // initial "", changes nothing and raises no event.
                if (currentProjectPath == value)
                {
                    return;
                }
                currentProjectPath = value;
                // Copying the delegate to a local first means a handler removed by another thread
                // after the null check cannot leave a null to invoke.
                EventHandler handler = currentProjectChanged;
                if (handler != null)
                {
                    // The sender is null because the event is static.
                    handler(null, new EventArgs());
                }  
            }
        }
        /// <summary>
        /// 当前工程路径更改事件
        /// </summary>
        public static event EventHandler CurrentProjectChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler handler = currentProjectChanged;
                // Delegates are immutable, so each pass builds a new combined list and swaps it in
                // only if the field still holds the list it was built from.
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    // CompareExchange returns the field's value before the call; if another thread
                    // changed it meanwhile, that value differs from handler2 and the loop retries
                    // with it.
                    handler = Interlocked.CompareExchange<EventHandler>(ref currentProjectChanged, value2, handler2);
                }
                while (handler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler handler = currentProjectChanged;
                do
                {
                    handler2 = handler;
                    // Delegate.Remove returns the list unchanged when the handler is absent, and
                    // returns null after the last handler is removed, which the setter's null
                    // check covers.
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref currentProjectChanged, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        /// <summary>
        /// 用户格式设置目录
        /// </summary>
        public static string UserFormatDirectoy ="";


        /// <summary>
        /// 蓝牙连接地址
        /// </summary>
        public static string BlutoothAdress = string.Empty;
    }
}
