/*
 * Wraps a native CAN client API behind one lazily created shared instance. Construction registers
 * a client under the given name. connect attaches that client to a named net, opens its filter,
 * and starts a background reader thread. The thread polls canRead and passes each message to the
 * CanDataRx delegate. disconnect detaches from the net and aborts the thread; unregister also
 * removes the client, and the finalizer calls unregister. Counters track frames written and read
 * so callers can compare the two.
 */
namespace CanApi2Function
{
    using System;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class CanFkt
    {
        private bool connected;
        private bool registered;
        public byte m_hClient;
        public byte m_hNet;
        public byte m_hHw;
        public CanDataReceive CanDataRx;
        /// <summary>
        /// Shared by every getInstance call; once it exists, the name passed on later calls is
        /// ignored.
        /// </summary>
        private static CanFkt m_Instance;
        private CanApi2.TCANMsg RxMsg;
        private Thread myThread;
        private int SendCnt;
        private int RecvCnt;
        private int DeliveredCnt;

        public bool Connected =>
            this.connected;

        public bool Registered =>
            this.registered;

        /// <summary>
        /// Creates the instance only on the first call. If construction throws, the error is shown
        /// in a message box and the current value, null on a first call, is returned.
        /// </summary>
        public static CanFkt getInstance(string rn)
        {
            try
            {
                if (m_Instance == null)
                {
                    m_Instance = new CanFkt(rn);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + Environment.NewLine + exception.Source + Environment.NewLine + exception.StackTrace);
            }
            return m_Instance;
        }

        private string RegisterName = "";

        private CanFkt(string rn)
        {
            this.RegisterName = rn;
            this.register();
        }

        public void ThreadProc()
        {
            while (true)
            {
                // Any result other than ERR_OK makes the thread wait about one millisecond before
                // polling again. The loop never exits on its own; only the Abort in disconnect
                // stops it.
                if (this.canRead(ref this.RxMsg) == CanApi2.ERR_OK)
                {
                    if (this.CanDataRx != null)
                    {
                        this.CanDataRx(this.RxMsg);
                        // Counts only messages handed to a subscriber; messages read while
                        // CanDataRx is null still raise RecvCnt but are dropped.
                        DeliveredCnt++;
                    }
                }
                else
                    this.myThread.Join(1);
            }
        }

        ~CanFkt()
        {
            this.unregister();
        }

        public void register()
        {
            try
            {
                // A non-OK result leaves registered unchanged; only an exception forces it to
                // false.
                UInt32 Result = CanApi2.RegisterClient(RegisterName, 0, out m_hClient);
                if (Result == CanApi2.ERR_OK)
                {
                    registered = true;
                }
            }catch
            {
                registered = false;
            }
        }

        public void unregister()
        {
            // A zero handle means no client was obtained. The net is released before the client is
            // removed, and m_hClient keeps its old value afterwards.
            if (m_hClient != 0)
            {
                this.disconnect();
                CanApi2.RemoveClient(this.m_hClient);
            }
            this.registered = false;
        }

        public void set_filter(uint dwAccCode, uint AccMask)
        {
            if (m_hClient != 0)
            {
                // Does nothing until a client handle exists; it filters on the current m_hNet,
                // which is 0 when not connected.
                CanApi2.SetClientFilter(m_hClient, m_hNet, 0x00, dwAccCode, AccMask);
            }
        
        }

        public void reset_client()
        {
            if (m_hClient != 0)
            {
                CanApi2.ResetClient(m_hClient);
            }
        }

        public bool createNewNet(byte hNet, string NetName)
        {
            // The bit rate is fixed at the BAUD_250K constant for every net created here.
            UInt32 Result = CanApi2.RegisterNet(hNet, NetName, 0, CanApi2.BAUD_250K);
            if (Result == CanApi2.ERR_OK)
                return true;
            else
                return false;
        }

        public void deleteNewNet(byte hNet)
        {
            UInt32 Result = CanApi2.RemoveNet(hNet);
            if (Result == CanApi2.ERR_OK)
                this.registered = false;
        }

        public string[] getCanNets()
        {
            int HW = 0;

            // Indexed by net handle. Handles with no net, or whose name query fails, stay null, so
            // callers must skip null entries.
            string[] netnames = new string[100];
            StringBuilder name = new StringBuilder(41);
            try
            {
                UInt32 Result;
                for (int i = 0; i <= CanApi2.MAX_HCANNET; i++)
                {
                     // The hardware query serves as an existence check for the handle; the name is
                     // read only when it succeeds.
                     Result = CanApi2.GetNetParam((byte)i, CanApi2.PARAM_NETHW, out HW, 0);
                     if (Result == CanApi2.ERR_OK)
                     {
                         Result = CanApi2.GetNetParam((byte)i, CanApi2.PARAM_NAME, name, 41);
                         if (Result == CanApi2.ERR_OK)
                         {
                             netnames[i] = name.ToString();
                         }
                     }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            return netnames;
        }

        public void connect(string net)
        {
            // Reconnecting first releases the old net and aborts the old reader, so only one
            // reader thread runs.
            if (this.m_hNet != 0)
            {
                disconnect();
            }
            UInt32 Result = CanApi2.ConnectToNet(m_hClient, net, out this.m_hNet);

            if (Result == CanApi2.ERR_OK)
            {
                // Opens the filter to the whole range 0 through MAX_EXTENDED_ID on the new net.
                Result = CanApi2.SetClientFilter(m_hClient, m_hNet, 0x01, 0, CanApi2.MAX_EXTENDED_ID);

                int HWType = 0;
                Result = CanApi2.GetNetParam(m_hNet, CanApi2.PARAM_NETHW, out HWType, 0); 
                // If the query fails, m_hHw keeps whatever value it held before.
                if (Result == CanApi2.ERR_OK)
                    this.m_hHw = (byte)HWType;

                connected = true;
                // Starts a new receive thread on each successful connect; the previous one was
                // aborted by disconnect. As a background thread it does not keep the process alive.
                myThread = new Thread(new ThreadStart(ThreadProc));
                myThread.IsBackground = true;
                myThread.Start();
            }
            else
                connected = false;
        }

        public void disconnect()
        {
            if (this.m_hNet != 0)
            {
                CanApi2.DisconnectFromNet(m_hClient, m_hNet);
                m_hHw = 0;
                m_hNet = 0;
                connected = false;

                if (myThread != null)
                    myThread.Abort();
            }
        }

        public UInt32 canSend(ref CanApi2.TCANMsg myMsg)
        {
            CanApi2.TCANTimestamp ts = new CanApi2.TCANTimestamp();
            UInt32 Result = CanApi2.Write(m_hClient, m_hNet, ref myMsg, ref ts);
            // Incremented whatever Write returns, while RecvCnt counts only successful reads.
            SendCnt++;
            return Result;
        }

        public UInt32 canRead(ref CanApi2.TCANMsg myMsg)
        {
            CanApi2.TCANTimestamp TS = new CanApi2.TCANTimestamp();
            byte hNet;

            UInt32 Result = CanApi2.Read(m_hClient, out myMsg, out hNet, out TS);
            if (Result == CanApi2.ERR_OK)
            {
                RecvCnt++;
            }
            return Result;
        }

        public int canGetDiffCnt()
        {
            // For example, 10 canSend calls and 7 successful reads give 3.
            return (SendCnt - RecvCnt);
        }
    }
}
