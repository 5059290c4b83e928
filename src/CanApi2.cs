/*
 * Declares the constants, packed structs and P/Invoke entry points needed to drive the native
 * canapi2.dll CAN driver from C#, with no logic of its own. Every method is a static extern call
 * that returns the driver's uint status word. Handles pass from call to call: hardware and nets
 * take a byte handle chosen by the caller, RegisterClient yields a client handle and ConnectToNet
 * a net handle, and Write, Read and the parameter calls take those handles. The struct layouts
 * must match the native byte layout exactly, so their field order, types and packing cannot be
 * changed freely.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


// diese Klasse ist eine einfache Klasse welch auf CAN-API.dll zugreift um die CANopen-API von PEAK auf C# umzuschreiben.
// Die Funktionsbezeichnungen/rückgabe und paramter sind straight äquivalent zu den C-funktionen die man in CanApi2.h findet.

public class CanApi2
{
    //Includefile für can_api2 driver  Beschreibung siehe dort
    public const uint MAX_STANDARD_ID = 0x000007FF;
    /// <summary>
    /// 0x1FFFFFFF is 29 set bits, the largest extended CAN identifier; the standard limit above,
    /// 0x7FF, is 11 bits or 2047.
    /// </summary>
    public const uint MAX_EXTENDED_ID = 0x1FFFFFFF;
    /// <summary>
    /// The BAUD_ values are driver codes, not rates: BAUD_1M is 0x14, which is 20, so never compute
    /// with them or compare them by size; pass them on unchanged.
    /// </summary>
    public const int BAUD_1M = 0x14;
    public const int BAUD_500K = 0x1c;
    public const int BAUD_250K = 0x11c;
    public const int BAUD_125K = 0x031c;
    public const int BAUD_100K = 0x432f;
    public const int BAUD_50K = 0x472f;
    public const int BAUD_20K = 0x532f;
    public const int BAUD_10K = 0x672f;
    public const int BAUD_5K = 0x7f7f;
    /// <summary>
    /// Each ERR_ value from ERR_XMTFULL to ERR_NOVXD and from ERR_RESOURCE to ERR_UNKNOWN is a
    /// single bit, so they can be combined in one status word and are tested with &amp;; ERR_OK is
    /// 0, no bit set.
    /// </summary>
    public const int ERR_OK = 0;
    public const int ERR_XMTFULL = 0x00000001;
    public const int ERR_OVERRUN = 0x00000002;
    public const int ERR_BUSLIGHT = 0x00000004;
    public const int ERR_BUSHEAVY = 0x00000008;
    public const int ERR_BUSOFF = 0x00000010;
    public const int ERR_QRCVEMPTY = 0x00000020;
    public const int ERR_QOVERRUN = 0x00000040;
    public const int ERR_QXMTFULL = 0x00000080;
    public const int ERR_REGTEST = 0x00000100;
    public const int ERR_NOVXD = 0x00000200;
    /// <summary>
    /// Bits 10 to 12 form one three-bit field rather than separate flags, and the five values below
    /// are codes within it, so mask first and compare: (status &amp; ERRMASK_ILLHANDLE) ==
    /// ERR_ILLHW. Testing status &amp; ERR_HWINUSE alone would also be true for ERR_ILLHW (0x1400)
    /// and ERR_ILLCLIENT (0x1C00).
    /// </summary>
    public const int ERRMASK_ILLHANDLE = 0x00001C00;
    public const int ERR_HWINUSE = 0x00000400;
    public const int ERR_NETINUSE = 0x00000800;
    public const int ERR_ILLHW = 0x00001400;
    public const int ERR_ILLNET = 0x00001800;
    public const int ERR_ILLCLIENT = 0x00001C00;
    public const int ERR_RESOURCE = 0x00002000;
    public const int ERR_ILLPARAMTYPE = 0x00004000;
    public const int ERR_ILLPARAMVAL = 0x00008000;
    public const int ERR_UNKNOWN = 0x00010000;
    /// <summary>
    /// 0x04 | 0x08 | 0x10 = 0x1C; a nonzero status &amp; ERR_ANYBUSERR means at least one of the
    /// three bus error bits is set.
    /// </summary>
    public const int ERR_ANYBUSERR = (ERR_BUSLIGHT | ERR_BUSHEAVY | ERR_BUSOFF);
    /// <summary>
    /// Plain enumerated values compared with ==, not flags.
    /// </summary>
    public const int DRIVERTYPE_UNKNOWN = 0;
    public const int DRIVERTYPE_9X = 1;
    public const int DRIVERTYPE_NT = 2;
    public const int DRIVERTYPE_WDM = 3;
    /// <summary>
    /// Selectors for the wParam argument of the Set and Get Param calls; those take UInt16, so
    /// these int constants need a cast there.
    /// </summary>
    public const int PARAM_BUSERROR = 1;
    public const int PARAM_HWDRIVERNR = 2;
    public const int PARAM_NAME = 3;
    public const int PARAM_HWPORT = 4;
    public const int PARAM_HWINT = 5;
    public const int PARAM_HWNET = 6;
    public const int PARAM_BAUDRATE = 7;
    public const int PARAM_ACCCODE_EXTENDED = 8;
    public const int PARAM_ACCMASK_EXTENDED = 9;
    public const int PARAM_ACTIVE = 10;
    public const int PARAM_XMTQUEUEFILL = 11;
    public const int PARAM_RCVQUEUEFILL = 12;
    public const int PARAM_RCVMSGCNT = 13;
    public const int PARAM_RCVBITCNT = 14;
    public const int PARAM_XMTMSGCNT = 15;
    public const int PARAM_XMTBITCNT = 16;
    public const int PARAM_MSGCNT = 17;
    public const int PARAM_BITCNT = 18;
    public const int PARAM_NETHW = 19;
    public const int PARAM_NETCLIENTS = 20;
    public const int PARAM_HWND = 21;
    public const int PARAM_CLNETS = 22;
    public const int PARAM_XMTBUFFSIZE = 23;
    /// <summary>
    /// Same value, 23, as PARAM_XMTBUFFSIZE, so both names select one parameter; the same holds for
    /// the pairs sharing 24 and 75.
    /// </summary>
    public const int PARAM_XMTQUEUESIZE = 23;
    public const int PARAM_RCVBUFFSIZE = 24;
    public const int PARAM_RCVQUEUESIZE = 24;
    public const int PARAM_ONRCV_TRESHOLD = 25;
    public const int PARAM_ONRCV_EVENT_HANDLE = 26;
    public const int PARAM_ONRCV_EVENT_PULSE = 27;
    public const int PARAM_SELF_RECEIVE = 28;
    public const int PARAM_DELAYED_MESSAGE_DISTRIBUTION = 29;
    public const int PARAM_HW_OEM_ID = 30;
    public const int PARAM_LOCATION_INFO = 31;
    public const int PARAM_HWBUS = 32;
    public const int PARAM_HWDEVICE = 33;
    public const int PARAM_HWFUNCTION = 34;
    public const int PARAM_HWCONTROLLER = 35;
    public const int PARAM_UNLOCKCODE = 36;
    public const int PARAM_DRIVERTYPE = 37;
    public const int PARAM_BUSLOAD = 38;
    public const int PARAM_ANALOG0 = 39;
    public const int PARAM_ANALOG1 = 40;
    public const int PARAM_ANALOG2 = 41;
    public const int PARAM_ANALOG3 = 42;
    public const int PARAM_ANALOG4 = 43;
    public const int PARAM_ANALOG5 = 44;
    public const int PARAM_ANALOG6 = 45;
    public const int PARAM_ANALOG7 = 46;
    public const int PARAM_CHIP_QUARTZ = 47;
    public const int PARAM_CHIP_TIMING = 48;
    public const int PARAM_LISTEN_ONLY = 49;
    public const int PARAM_HW_DEVICENR = 50;
    public const int PARAM_HW_SERNR = 51;
    public const int PARAM_ISRTIMEOUT = 52;
    public const int PARAM_RCVERRFRAMES = 53;
    public const int PARAM_ACCCODE_STD = 54;
    public const int PARAM_ACCMASK_STD = 55;
    public const int PARAM_EXACT_11BIT_FILTER = 56;
    public const int PARAM_USER_LOCATION_INFO = 57;
    public const int PARAM_SELECT_LED = 58;
    public const int PARAM_FIRMWARE_MAJOR = 59;
    public const int PARAM_FIRMWARE_MINOR = 60;
    public const int PARAM_FCPU = 61;
    /// <summary>
    /// The numbering is not contiguous here (61 jumps to 64, 67 to 72), so code must not loop over
    /// a range of selectors.
    /// </summary>
    public const int PARAM_USBACTIVATEDELAY = 64;
    public const int PARAM_TIMERFIX = 65;
    public const int PARAM_NET_MASTER = 66;
    public const int PARAM_SDO_MODE = 67;
    public const int PARAM_SDO_QUEUEFILL = 72;
    public const int PARAM_SDO_STATUS = 73;
    public const int PARAM_DELAYXMTQUEUEFILL = 74;
    public const int PARAM_DELAYXMTBUFFSIZE = 75;
    public const int PARAM_DELAYXMTQUEUESIZE = 75;
    public const int PARAM_SDO_SUPPORT = 76;
    public const int PARAM_SDO_NET_MASTER = 77;
    public const int PARAM_SDO_RECEIVE = 78;
    public const int MAX_HCANHW = 16;
    public const int MAX_HCANNET = 32;
    public const int MAX_HCANCLIENT = 32;
    public const int MAX_HCANCLIENT_LIGHT = 3;
    public const int MAX_NETNAMELEN = 20;
    public const int MAX_CLIENTNAMELEN = 20;
    public const int MAX_DRIVERNAMELEN = 32;
    public const int DIAGBUFFLEN = 2048;
    /// <summary>
    /// MsgType is a flag byte: STANDARD is 0, the absence of the other bits, so an extended remote
    /// frame is MSGTYPE_EXTENDED | MSGTYPE_RTR = 0x03; test a received type with &amp;, not ==.
    /// </summary>
    public const byte MSGTYPE_STANDARD = 0x00;
    public const byte MSGTYPE_RTR = 0x01;
    public const byte MSGTYPE_EXTENDED = 0x02;
    public const byte MSGTYPE_PARAMETER = 0x20;
    public const byte MSGTYPE_ERRFRAME = 0x40;
    public const byte MSGTYPE_STATUS = 0x80;

  
    
    
    
    
    /// <summary>
    /// Pack = 2 places ID at offset 0, MsgType at 4, Len at 5 and the 8 Data bytes inline at 6 to
    /// 13, 14 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TCANMsg
    {
        public uint ID;
        public byte MsgType;
        public byte Len;
        /// <summary>
        /// ByValArray with SizeConst 8 copies the array inline as 8 bytes; a default TCANMsg has
        /// Data null, so allocate new byte[8] before filling it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data;
    }

    /// <summary>
    /// Pack = 2 gives 8 bytes: the uint at 0, then the two ushorts at 4 and 6.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TCANTimestamp
    {
        public uint millis;
        public ushort millis_overflow;
        public ushort micros;
    }

    /// <summary>
    /// Layout under Pack = 2: msgbuff takes bytes 0 to 13, hNet byte 14, one padding byte 15, and
    /// rcvtime 16 to 23, so each Read_Multi array element occupies 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TCANRcvMsg
    {
        public TCANMsg msgbuff;
        public byte hNet;
        public TCANTimestamp rcvtime;
    }



    /// <summary>
    /// No CharSet is set, so StringBuilder arguments are marshalled as ANSI buffers the driver
    /// writes into; create the StringBuilder with enough Capacity first, as that bounds what comes
    /// back.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetDeviceName")]
    public static extern uint GetDeviceName(StringBuilder name);

    /// <summary>
    /// Here the StringBuilder carries input; its current content is passed to the driver.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_SetDeviceName")]
    public static extern uint SetDeviceName(StringBuilder name);


    /// <summary>
    /// The caller picks the byte handle hHw; that same value is then used by RegisterNet, Status,
    /// ResetHardware, the HwParam calls and RemoveHardware.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_RegisterHardware")]
    public static extern uint RegisterHardware(byte hHw, ushort wDriverNo, ushort wBusID, uint dwPortBase, ushort wIntNo);

    [DllImport("canapi2.dll", EntryPoint = "CAN_RegisterHardwarePCI")]
    public static extern uint RegisterHardwarePCI(byte hHw, ushort wDriverNo, uint dwPCIslotBus, uint dwPCIslotDevice, uint dwPCIslotFunction, uint dwControllerNo);

    /// <summary>
    /// hHw is the handle given to RegisterHardware or RegisterHardwarePCI; hNet is likewise chosen
    /// by the caller.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_RegisterNet")]
    public static extern uint RegisterNet(byte hNet, string strName, byte hHw, uint wBTR0BTR1);

    [DllImport("canapi2.dll", EntryPoint = "CAN_RemoveNet")]
    public static extern uint RemoveNet(byte hNet);

    [DllImport("canapi2.dll", EntryPoint = "CAN_RemoveHardware")]
    public static extern uint RemoveHardware(byte hHw);

    [DllImport("canapi2.dll", EntryPoint = "CAN_CloseAll")]
    public static extern uint CloseAll();

    [DllImport("canapi2.dll", EntryPoint = "CAN_Status")]
    public static extern uint Status(byte hHw);

    [DllImport("canapi2.dll", EntryPoint = "CAN_ResetHardware")]
    public static extern uint ResetHardware(byte hHw);

    [DllImport("canapi2.dll", EntryPoint = "CAN_ResetClient")]
    public static extern uint ResetClient(byte hClient);

    /// <summary>
    /// Both structs go by ref, so the marshaller copies msgbuff and sendTime in and back out;
    /// hClient comes from RegisterClient and hNet from ConnectToNet.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_Write")]
    public static extern uint Write(byte hClient, byte hNet, ref TCANMsg msgbuff, ref TCANTimestamp sendTime);

    /// <summary>
    /// All three results are out parameters, so the marshaller allocates a fresh 8-byte Data array;
    /// check the returned status before using them.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_Read")]
    public static extern uint Read(byte hClient, out TCANMsg msgbuff, out byte hNet, out TCANTimestamp RcvTime);

    /// <summary>
    /// [In, Out] makes the marshaller copy the elements back after the call; TCANRcvMsg holds a
    /// byte[] and so is not blittable, and without Out the array would come back unchanged.
    /// nMaxMsgCount must not exceed the array length, and only the first nMsgCount elements are to
    /// be read.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_Read_Multi")]
    public static extern uint Read_Multi(byte hClient, [In, Out] TCANRcvMsg[] MultiMsgBuff, int nMaxMsgCount, out int nMsgCount);

    /// <summary>
    /// Yields the client handle through hClient; that handle is the first argument of ConnectToNet,
    /// Read, Write, SetClientFilter and RemoveClient.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_RegisterClient")]
    public static extern uint RegisterClient(string lpszName, uint hWnd, out byte hClient);

    /// <summary>
    /// Yields the net handle for the net named lpszNetName, used with this client in Write,
    /// RegisterMsg, SetClientFilter and DisconnectFromNet.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_ConnectToNet")]
    public static extern uint ConnectToNet(byte hClient, string lpszNetName, out byte hNet);

    [DllImport("canapi2.dll", EntryPoint = "CAN_RegisterMsg")]
    public static extern uint RegisterMsg(byte hClient, byte hNet, ref TCANMsg msg1, ref TCANMsg msg2);

    [DllImport("canapi2.dll", EntryPoint = "CAN_SetClientFilter")]
    public static extern uint SetClientFilter(byte hClient, byte hNet, int nExtended, uint dwAccCode, uint dwAccMask);

    [DllImport("canapi2.dll", EntryPoint = "CAN_DisconnectFromNet")]
    public static extern uint DisconnectFromNet(byte hClient, byte hNet);

    [DllImport("canapi2.dll", EntryPoint = "CAN_RemoveClient")]
    public static extern uint RemoveClient(byte hClient);

    [DllImport("canapi2.dll", EntryPoint = "CAN_GetDriverName")]
    public static extern uint GetDriverName(ushort i, StringBuilder name);


    /// <summary>
    /// Reads msgbuff by ref and writes text into the StringBuilder, whose Capacity must hold the
    /// result.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_Msg2Text")]
    public static extern uint Msg2Text(ref TCANMsg msgbuff, StringBuilder text);

    [DllImport("canapi2.dll", EntryPoint = "CAN_GetDiagnostic")]
    public static extern uint GetDiagnostic(StringBuilder text);

    /// <summary>
    /// Fills a TCANTimestamp in the same 8-byte layout that Read and Write use.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetSystemTime")]
    public static extern uint GetSystemTime(out TCANTimestamp TimeBuff);

    /// <summary>
    /// dwError is a status word returned by the other calls.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetErrText")]
    public static extern uint GetErrText(uint dwError, StringBuilder text);

    [DllImport("canapi2.dll", EntryPoint = "CAN_SetHwParam")]
    public static extern uint SetHwParam(byte hHw, UInt16 wParam, uint dwValue);

    /// <summary>
    /// Both overloads bind the same native CAN_GetHwParam: this one suits integer parameters with
    /// wBuffLen 4, the size of an int; the StringBuilder one suits text, where wBuffLen should not
    /// exceed the StringBuilder's Capacity.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetHwParam")]
    public static extern uint GetHwParam(byte hHw, UInt16 wParam, out int pBuff, UInt16 wBuffLen);
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetHwParam")]
    public static extern uint GetHwParam(byte hHw, UInt16 wParam, StringBuilder pBuff, UInt16 wBuffLen);


    [DllImport("canapi2.dll", EntryPoint = "CAN_SetNetParam")]
    public static extern uint SetNetParam(byte hNet, UInt16 wParam, uint dwValue);

    /// <summary>
    /// Same pairing of integer and text overloads over one entry point as GetHwParam.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetNetParam")]
    public static extern uint GetNetParam(byte hNet, UInt16 wParam, out int pBuff, UInt16 wBuffLen);
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetNetParam")]
    public static extern uint GetNetParam(byte hNet, UInt16 wParam, StringBuilder pBuff, UInt16 wBuffLen);


    [DllImport("canapi2.dll", EntryPoint = "CAN_SetClientParam")]
    public static extern uint SetClientParam(byte hClient, UInt16 wParam, uint dwValue);

    /// <summary>
    /// Same pairing of overloads as GetHwParam, keyed by the client handle.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetClientParam")]
    public static extern uint GetClientParam(byte hClient, UInt16 wParam, out int pBuff, UInt16 wBuffLen);
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetClientParam")]
    public static extern uint GetClientParam(byte hClient, UInt16 wParam, StringBuilder pBuff, UInt16 wBuffLen);

    [DllImport("canapi2.dll", EntryPoint = "CAN_VersionInfo")]
    public static extern uint VersionInfo(StringBuilder text);

    [DllImport("canapi2.dll", EntryPoint = "CAN_SetDriverParam")]
    public static extern uint SetDriverParam(UInt16 wParam, Int32 nValue);

    /// <summary>
    /// wBuffLen is the size of pBuff, 4 bytes for an Int32.
    /// </summary>
    [DllImport("canapi2.dll", EntryPoint = "CAN_GetDriverParam")]
    public static extern uint GetDriverParam(UInt16 wParam, out Int32 pBuff, UInt16 wBuffLen);




}
