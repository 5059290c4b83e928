/*
 * Drives SDO transfers from the client side to one node: requests go out on CAN ID 0x600 plus
 * NodeId, and only replies on 0x580 plus NodeId are handled. Each public Write* or Read call sends
 * the first frame, sets Status and starts the tick timer. ReceiveAnswer then advances a small
 * state machine keyed on Status, and for segmented uploads and downloads it sends the further
 * segment frames itself. When a pending transfer ends by acknowledgement, abort, bad reply or
 * timeout, Status is updated and ProtDataReceive is raised with it. Callers then pull the result
 * through GetRetValue, GetRetSegment and GetDataTyp; one transfer is tracked at a time, and TxMsg
 * is reused for every frame sent.
 */
using System;
using System.Windows.Forms;
using CanApi2Function;
using static CanApi2;

namespace SdoFunction
{
    //SDO Client class
    //
    //
    //
    class SdoClient
    {
        //Message Handler for new Data
        public event ClientDataReceiveEventHandler ProtDataReceive;

        //SDO status
        private SDOStatus Status;

        //SDO value for a read access i
        private uint RetValue;

        /// <summary>
        /// InIdx, InBuffer and ReadCnt hold a segmented upload: InBuffer is sized from the length
        /// in the 0x41 reply, InIdx is the next byte to fill and ReadCnt counts the bytes still
        /// expected. ReadSegment marks that the upload has started. ReadStatus carries the command
        /// byte, with toggle bit 0x10, for the next upload request; during a segmented download it
        /// instead tracks the toggle bit expected in the next acknowledgement.
        /// </summary>
        private uint InIdx;
        private byte[] InBuffer;
        private int ReadCnt;
        private Boolean ReadSegment;
        private byte ReadStatus;
        /// <summary>
        /// Tells the caller which getter holds the result: BYTE1 to BYTE4 for RetValue, SEGMENT for
        /// InBuffer.
        /// </summary>
        private SdoDataType DataType;

        //SDO data for a segment write access
        private int WriteCnt;
        /// <summary>
        /// WriteSegment replaces this with an array 8 bytes longer than the payload, so the last
        /// segment can always read seven bytes from WriteIdx without running past the end.
        /// </summary>
        private byte[] OutBuffer = new Byte[256];
        /// <summary>
        /// WriteIdx is the first payload byte of the next segment to send and advances by 7 per
        /// send; WriteStatus is that segment's command byte, holding the toggle bit and, on the
        /// last segment, the empty-byte count and end flag.
        /// </summary>
        private int WriteIdx;
        private byte WriteStatus;

        //sdo object
        private uint NodeId;

        //Timer for a timeout if no answer arrives
        private Timer ReceiveDataTimer;
        /// <summary>
        /// Counts timer ticks since the last frame was sent or a reply arrived; the timeout fires
        /// once it passes 25.
        /// </summary>
        private uint TimeOutTicks;

        //CAN-Interface
        private CanFkt Can;

        //CAN messages for tx and rx
        private TCANMsg TxMsg;
        private TCANMsg RxMsg;


        private int RecvdCnt;

        /// <summary>
        /// Every received frame reaches ReceiveAnswer through the CanDataRx subscription; the timer
        /// is created disabled and only the Write* and Read calls enable it.
        /// </summary>
        public SdoClient(uint n, CanFkt c)
        {
            NodeId = n;
            Can = c;

            // 0x60 is the upload segment request with the toggle clear; it is set again on each
            // 0x41 reply before use.
            ReadStatus = 0x60;

            ReceiveDataTimer = new Timer();
            ReceiveDataTimer.Tick += new EventHandler(ReceiveDataTimer_Tick);
            ReceiveDataTimer.Enabled = false;

            TxMsg = new TCANMsg();
            // TxMsg and its 8-byte Data array are created once and overwritten by each send.
            TxMsg.Data = new Byte[8];
            TxMsg.Len = 8;

            Can.reset_client();
            Can.CanDataRx += ReceiveAnswer;
        }

        //returns true if a segment transfer is active
        public Boolean SdoActive()
        {
            // Only write states count as active; a pending Read (SDO_READ) returns false.
            if (Status == SDOStatus.SDO_WRITE_SEG || Status == SDOStatus.SDO_WRITE)
            {
                return true;
            }
            return false;
        }

        //returns the progress of a segment transfer
        public int GetSegProgress()
        {
            // Returns a percentage from the counters of the running transfer, and 0 in any other
            // state. Example: an upload of 100 bytes with ReadCnt 58 left gives (100-58)*100/100 =
            // 42; a download with WriteCnt 20 and WriteIdx 14 gives 70. Because WriteIdx steps by
            // 7, it can pass WriteCnt while the last acknowledgement is pending, e.g. 14 of 10
            // gives 140.
            int Progress = 0;
            if (Status == SDOStatus.SDO_READ)
            {
                // Guards the division; InBuffer is null before any segmented upload has begun.
                if (InBuffer != null && InBuffer.Length > 0)
                {
                    Progress = ((InBuffer.Length - ReadCnt)*100 / InBuffer.Length);
                }
            }
            else if (Status == SDOStatus.SDO_WRITE_SEG)
            {
                if (WriteCnt > 0)
                {
                    Progress = (WriteIdx*100 / WriteCnt);
                }
            }
            return Progress;
        }

        //handles responses for all messages
        private void ReceiveAnswer(TCANMsg msg)
        {
            // The unsigned subtraction strips NodeId, so only the reply ID 0x580 plus NodeId
            // matches the single case; every other frame only increments RecvdCnt.
            uint id = msg.ID - NodeId;
            RecvdCnt++;

            switch (id)
            {
                case 0x580:
                    // Any reply for this node restarts the timeout count, whatever the current
                    // Status.
                    TimeOutTicks = 0;
                    RxMsg = msg;
                    // SDO_WRITE is set by WriteByte, WriteWord and WriteDoubleWord; 0x60 is the
                    // only accepted acknowledgement, and any other command byte, an abort
                    // included, ends the write as SDO_WRITE_ERROR.
                    if (Status == SDOStatus.SDO_WRITE)
                    {
                        //Response for aplication write to Server
                        if (msg.Data[0] == 0x60)
                        {
                            //Write Ack
                            Status = SDOStatus.SDO_WRITE_DONE;
                        }
                        else
                        {
                            Status = SDOStatus.SDO_WRITE_ERROR;
                        }
                        // The timer is stopped before the event is raised, so a transfer started
                        // from inside the handler keeps the timer it enables.
                        ReceiveDataTimer.Enabled = false;
                        if (this.ProtDataReceive != null)
                        {
                            // The handler runs synchronously inside the CAN receive callback and
                            // sees Status already updated.
                            this.ProtDataReceive(Status);
                        }
                    }
                    else if (Status == SDOStatus.SDO_WRITE_SEG)
                    {
                        //Write segment request
                        //Response for SDO_INITIATE_DOWNLOAD_SEGM_REQUEST

                        //Server coud not accept the download request
                        if ((msg.Data[0] & 0x80) > 0)
                        {
                            Status = SDOStatus.SDO_WRITE_ERROR;
                            ReceiveDataTimer.Enabled = false;
                            if (ProtDataReceive != null)
                            {
                                this.ProtDataReceive(Status);
                            }
                        }
                        else if ((ReadStatus & 0x10) == (msg.Data[0] & 0x10))
                        {
                            //Write response for SDO_DOWNLOAD_SEGM_REQUEST

                            //Download done if last beät transfered
                            if (WriteIdx >= WriteCnt)
                            {
                                // Reached only when the reply's toggle bit equals the one in
                                // ReadStatus; a reply with the other toggle bit is ignored and
                                // left to the timeout. WriteIdx at or past WriteCnt means the
                                // acknowledged segment was the last one.
                                Status = SDOStatus.SDO_WRITE_DONE;
                                ReceiveDataTimer.Enabled = false;
                                if (ProtDataReceive != null)
                                {
                                    this.ProtDataReceive(Status);
                                }
                            }
                            else
                            {
                                //Toggle transfer bit
                                if (WriteIdx > 0)
                                {
                                    // ReadStatus is not toggled on the reply to the initiate
                                    // request (WriteIdx 0): that reply (0x60) and the first
                                    // segment's reply (0x20) both carry toggle 0. From then on the
                                    // expected bit alternates 0x10, 0, 0x10 as the server echoes
                                    // each segment's toggle.
                                    if ((ReadStatus & 0x10) > 0)
                                    {
                                        ReadStatus &= 0xef;
                                    }
                                    else
                                    {
                                        ReadStatus |= 0x10;
                                    }
                                }
                                //Evaluate count of empty bytes in segment
                                if ((WriteCnt - WriteIdx) <= 7)
                                {
                                    // Marks the last segment: bit 0 ends the transfer and bits 1-3
                                    // hold the unused byte count. Example: WriteCnt 10 after one
                                    // segment leaves 3 bytes, so (7-3)*2+1 = 9, and with the
                                    // toggle already set the frame starts 0x19; exactly 7 left
                                    // gives 0x01 or 0x11.
                                    WriteStatus |= (byte)(((7 - (WriteCnt - WriteIdx)) * 2) + 1);
                                }
                                // Always sends seven data bytes; bytes past WriteCnt come from the
                                // zero padding of OutBuffer, and a receiver skips them by the
                                // count in the command byte, as SdoServer does.
                                Write(WriteStatus, OutBuffer[WriteIdx], OutBuffer[WriteIdx + 1], OutBuffer[WriteIdx + 2], OutBuffer[WriteIdx + 3], OutBuffer[WriteIdx + 4], OutBuffer[WriteIdx + 5], OutBuffer[WriteIdx + 6]);
                                if ((WriteStatus & 0x10) > 0)
                                {
                                    WriteStatus &= 0xef;
                                }
                                else
                                {
                                    WriteStatus |= 0x10;
                                }

                                // WriteIdx may pass WriteCnt here, which the next matching
                                // acknowledgement treats as completion.
                                WriteIdx += 7;
                            }
                        }
                    }
                    else if (Status == SDOStatus.SDO_READ)
                    {
                        // An abort (0x80) from the server ends a segmented upload as a read error
                        // below.
                        if (ReadSegment && msg.Data[0] != 0x80)
                        {
                            //Response for SDO_UPLOAD_SEGM_REQUEST
                            if (ReadCnt > 7)
                            {
                                //More than 7 bytes to transfer
                                InBuffer[InIdx++] = msg.Data[1];
                                InBuffer[InIdx++] = msg.Data[2];
                                InBuffer[InIdx++] = msg.Data[3];
                                InBuffer[InIdx++] = msg.Data[4];
                                InBuffer[InIdx++] = msg.Data[5];
                                InBuffer[InIdx++] = msg.Data[6];
                                InBuffer[InIdx++] = msg.Data[7];
                                // ReadCnt alone decides when the upload ends; the end flag and
                                // toggle bit in the server's command byte are not checked.
                                // Example: a 10-byte upload takes 7 bytes from the first segment,
                                // leaving ReadCnt 3, and the next request goes out as 0x70.
                                ReadCnt -= 7;
                                if ((ReadStatus & 0x10) > 0)
                                {
                                    ReadStatus &= 0xef;
                                }
                                else
                                {
                                    ReadStatus |= 0x10;
                                }
                                Write(ReadStatus, 0, 0, 0, 0, 0, 0, 0); //Send SDO_UPLOAD_SEGM_REQUEST
                            }
                            else
                            {
                                //Last transfer
                                for (int i = 1; ReadCnt-- > 0; )
                                {
                                    // Copies the remaining ReadCnt bytes starting at Data[1],
                                    // counting ReadCnt down as it goes.
                                    InBuffer[InIdx++] = msg.Data[i++];
                                }
                                // A finished upload is reported as SDO_READ_SEG_DONE, distinct
                                // from SDO_READ_DONE for expedited reads; the data stays in
                                // InBuffer for GetRetSegment.
                                Status = SDOStatus.SDO_READ_SEG_DONE;
                                ReadSegment = false;
                                ReceiveDataTimer.Enabled = false;
                                DataType = SdoDataType.SEGMENT;
                                if (ProtDataReceive != null)
                                {
                                    this.ProtDataReceive(Status);
                                }
                            }
                        }
                        else
                        {
                            // First reply to Read: 0x41 opens a segmented upload, while 0x43,
                            // 0x47, 0x4B and 0x4F carry 4, 3, 2 or 1 data bytes in Data[4..7], low
                            // byte first.
                            if (msg.Data[0] == 0x41)
                            {
                                //Response for SDO_UPLOAD_INIT
                                ReadCnt = msg.Data[4] + msg.Data[5] * 0x100;
                                // The size comes from Data[4..5] only, so at most 65535 bytes;
                                // e.g. 0x2C, 0x01 gives 300. ReadStatus is reset to 0x60 so the
                                // first segment request carries toggle 0.
                                ReadStatus = 0x60;
                                ReadSegment = true;
                                InIdx = 0;
                                // Each upload gets a fresh array, so an array returned earlier by
                                // GetRetSegment is not overwritten.
                                InBuffer = new byte[ReadCnt];
                                if ((ReadStatus & 0x10) > 0)
                                {
                                    ReadStatus &= 0xef;
                                }
                                Write(ReadStatus, 0, 0, 0, 0, 0, 0, 0); //Send SDO_UPLOAD_SEGM_REQUEST
                                DataType = SdoDataType.SEGMENT;
                                //Response for SDO_UPLOAD_INIT
                            }
                            else if (msg.Data[0] == 0x43)
                            {
                                //4 byte read with answer
                                RetValue = (uint)msg.Data[4];
                                // Example: Data[4..7] = 0x78, 0x56, 0x34, 0x12 gives 0x12345678.
                                RetValue += (uint)msg.Data[5] << 8;
                                RetValue += (uint)msg.Data[6] << 16;
                                RetValue += (uint)msg.Data[7] << 24;
                                Status = SDOStatus.SDO_READ_DONE;
                                DataType = SdoDataType.BYTE4;
                            }
                            else if (msg.Data[0] == 0x47)
                            {
                                //3 byte read with answer
                                RetValue = (uint)msg.Data[4];
                                RetValue += (uint)msg.Data[5] << 8;
                                RetValue += (uint)msg.Data[6] << 16;
                                Status = SDOStatus.SDO_READ_DONE;
                                DataType = SdoDataType.BYTE3;
                            }
                            else if (msg.Data[0] == 0x4b)
                            {
                                //2 byte read with answer
                                RetValue = (uint)msg.Data[4];
                                RetValue += (uint)msg.Data[5] << 8;
                                Status = SDOStatus.SDO_READ_DONE;
                                DataType = SdoDataType.BYTE2;
                            }
                            else if (msg.Data[0] == 0x4f)
                            {
                                //1 byte read with answer
                                RetValue = (uint)msg.Data[4];
                                Status = SDOStatus.SDO_READ_DONE;
                                DataType = SdoDataType.BYTE1;
                            }
                            else
                            {
                                //Assume read Error on every bad response
                                Status = SDOStatus.SDO_READ_ERROR;
                                ReadSegment = false;
                            }
                            //Stop timeout timer, we got an response.
                            ReceiveDataTimer.Enabled = false;
                            // Raised for every reply on this path, including the 0x41 that starts
                            // an upload, where Status is still SDO_READ; the finished upload is
                            // reported later as SDO_READ_SEG_DONE.
                            if (ProtDataReceive != null)
                            {
                                this.ProtDataReceive(Status);
                            }
                        }
                    }
                    break;
            }
        }

        //Occures if a response does not arrive in time
        private void ReceiveDataTimer_Tick(object sender, EventArgs e)
        {
            // The Forms timer raises Tick on the UI thread. With Interval 2 the timeout is 26
            // ticks, so its real length depends on how often the timer actually fires.
            TimeOutTicks++;
            if (TimeOutTicks > 25)
            {
                Can.canGetDiffCnt();
                Status = SDOStatus.SDO_TIMEOUT;
                // A timed-out upload ends, so the next read starts afresh.
                ReadSegment = false;
                if (ProtDataReceive != null)
                {
                    this.ProtDataReceive(Status);
                }
                ReceiveDataTimer.Enabled = false;
            }
        }

        //reads the result of a read access
        public uint GetRetValue()
        {
            // Holds the last expedited read value; segmented reads and errors leave it unchanged.
            return RetValue;
        }

        public byte[] GetRetSegment()
        {
            // Returns the array itself, not a copy; it is null until a segmented upload has
            // started.
            return InBuffer;
        }

        public SDOStatus GetStatus()
        {
            return Status;
        }
        public SdoDataType GetDataTyp()
        {
            return DataType;
        }

        //Write 32 bit value to object
        public SDOStatus WriteDoubleWord(int index, byte subindex, uint value)
        {
            // A new write is refused while a write is pending, and the returned SDO_ERROR is also
            // stored in Status.
            if ((Status == SDOStatus.SDO_WRITE_SEG) || (Status == SDOStatus.SDO_WRITE))
            {
                Status = SDOStatus.SDO_ERROR;
                return Status;
            }

            // Requests go to 0x600 plus NodeId; e.g. NodeId 5 sends on 0x605 and waits for a reply
            // on 0x585.
            TxMsg.ID = 0x600 + NodeId;
            TxMsg.Len = 8;

            // 0x23 is an expedited download of four bytes. The index is sent low byte first:
            // 0x2001 gives Data[1] 0x01 and Data[2] 0x20.
            TxMsg.Data[0] = 0x23; //Instruction
            TxMsg.Data[1] = (byte)(index & 0xff); //Index of rx object
            TxMsg.Data[2] = (byte)((index >> 8) & 0xff);
            TxMsg.Data[3] = (byte)(subindex & 0xff); //Subindex of rx object
            TxMsg.Data[4] = (byte)((value) & 0xff); //Data to transmit
            TxMsg.Data[5] = (byte)((value >> 8) & 0xff);
            TxMsg.Data[6] = (byte)((value >> 16) & 0xff);
            TxMsg.Data[7] = (byte)((value >> 24) & 0xff);

            if (Can.canSend(ref TxMsg) == ERR_OK)
            {
                //1 WriteDoubleWord
                Status = SDOStatus.SDO_WRITE;
            }
            else
            {
                //1 WriteDoubleWord noWrite
                Status = SDOStatus.SDO_ERROR;
            }

            // The timer starts even when canSend failed, so a failed send is later reported once
            // more, as SDO_TIMEOUT through ProtDataReceive.
            ReceiveDataTimer.Enabled = true;
            ReceiveDataTimer.Interval = 2;
            TimeOutTicks = 0;
            return Status;
        }
        //Write 16 bit value to object
        public SDOStatus WriteWord(int index, byte subindex, UInt16 value)
        {
            if ((Status == SDOStatus.SDO_WRITE_SEG) || (Status == SDOStatus.SDO_WRITE))
            {
                Status = SDOStatus.SDO_ERROR;
                return Status;
            }

            TxMsg.ID = 0x600 + NodeId;
            TxMsg.Len = 8;

            // 0x2B carries two data bytes; Data[6] and Data[7] are zeroed because TxMsg is shared
            // and still holds the previous frame's bytes.
            TxMsg.Data[0] = 0x2b; //Instruction
            TxMsg.Data[1] = (byte)(index & 0xff); //Index of rx object
            TxMsg.Data[2] = (byte)((index >> 8) & 0xff);
            TxMsg.Data[3] = (byte)(subindex & 0xff); //Subindex of rx object
            TxMsg.Data[4] = (byte)((value) & 0xff); //Data to transmit
            TxMsg.Data[5] = (byte)((value >> 8) & 0xff);
            TxMsg.Data[6] = 0;
            TxMsg.Data[7] = 0;

            if (Can.canSend(ref TxMsg) == ERR_OK)
            {
                //1 WriteWord
                Status = SDOStatus.SDO_WRITE;
            }
            else
            {
                //1 WriteWord noWrite
                Status = SDOStatus.SDO_ERROR;
            }

            ReceiveDataTimer.Enabled = true;
            ReceiveDataTimer.Interval = 2;
            TimeOutTicks = 0;
            return Status;
        }
        //Write 8 bit value to object
        public SDOStatus WriteByte(int index, byte subindex, byte value)
        {
            if ((Status == SDOStatus.SDO_WRITE_SEG) || (Status == SDOStatus.SDO_WRITE))
            {
                Status = SDOStatus.SDO_ERROR;
                return Status;
            }

            TxMsg.ID = 0x600 + NodeId;
            TxMsg.Len = 8;

            // 0x2F carries one data byte in Data[4].
            TxMsg.Data[0] = 0x2F; //Instruction
            TxMsg.Data[1] = (byte)(index & 0xff); //Index of rx object
            TxMsg.Data[2] = (byte)((index >> 8) & 0xff);
            TxMsg.Data[3] = (byte)(subindex & 0xff); //Subindex of rx object
            TxMsg.Data[4] = (byte)((value) & 0xff); //Data to transmit
            TxMsg.Data[5] = 0;
            TxMsg.Data[6] = 0;
            TxMsg.Data[7] = 0;

            if (Can.canSend(ref TxMsg) == ERR_OK)
            {
                //1 WriteByte
                Status = SDOStatus.SDO_WRITE;
            }
            else
            {
                //1 WriteByte noWrite
                Status = SDOStatus.SDO_ERROR;
            }

            ReceiveDataTimer.Enabled = true;
            ReceiveDataTimer.Interval = 2;
            TimeOutTicks = 0;
            return Status;
        }
        /// <summary>
        /// Starts a segmented download: the 0x21 frame announces the total length, and
        /// ReceiveAnswer sends the data segments as the acknowledgements arrive. Each char is cut
        /// to its low byte, e.g. 'A' becomes 0x41. A null buffer throws on buffer.Length; an empty
        /// one returns SDO_WRITE_DONE at once, without sending anything or raising ProtDataReceive.
        /// </summary>
        public SDOStatus WriteSegment(int index, byte subindex, char[] buffer)
        {
            if ((Status == SDOStatus.SDO_WRITE_SEG) || (Status == SDOStatus.SDO_WRITE))
            {
                Status = SDOStatus.SDO_ERROR;
                return Status;
            }

            if((WriteCnt=buffer.Length)>0)
            {
                TxMsg.ID = 0x600 + NodeId;
                TxMsg.Len = 8;

                TxMsg.Data[0] = 0x21; //Instruction
                TxMsg.Data[1] = (byte)(index & 0xff); //Index of rx object
                TxMsg.Data[2] = (byte)((index >> 8) & 0xff);
                TxMsg.Data[3] = (byte)(subindex & 0xff); //Subindex of rx object
                // The length is split into two bytes: 300 gives 0x2C and 0x01; lengths above 65535
                // keep only their low 16 bits here.
                TxMsg.Data[4] = (byte)((WriteCnt % 0x100) & 0xff); //totale number of bytes
                TxMsg.Data[5] = (byte)((WriteCnt / 0x100) & 0xff);
                TxMsg.Data[6] = 0;
                TxMsg.Data[7] = 0;

                if (Can.canSend(ref TxMsg) == ERR_OK)
                {
                    //1 WriteSegment
                    OutBuffer = new byte[buffer.Length+8];

                    for (int i = 0; i < buffer.Length; i++)
                    {
                        OutBuffer[i] = (byte)buffer[i];
                    }
                    WriteIdx = 0;
                    // Both toggles start at 0: WriteStatus for the first segment sent, ReadStatus
                    // for the acknowledgements expected.
                    WriteStatus = 0x00;
                    ReadStatus = 0x00;

                    Status = SDOStatus.SDO_WRITE_SEG;
                }
                else
                {

                    //1 WriteSegment noWrite
                    Status = SDOStatus.SDO_ERROR;
                }

                ReceiveDataTimer.Enabled = true;
                ReceiveDataTimer.Interval = 2;
                TimeOutTicks = 0;
            }
            else
            {
                Status = SDOStatus.SDO_WRITE_DONE;
            }
            return Status;
        }

        //Generic write token
        private SDOStatus Write(byte d0, byte d1, byte d2, byte d3, byte d4, byte d5, byte d6, byte d7)
        {
            // Sends one raw frame, a command byte and seven bytes, for the segment steps in
            // ReceiveAnswer. It changes Status only on a failed send and returns it; it resets
            // TimeOutTicks but leaves the timer's enabled state as it is.
            TxMsg.ID = 0x600 + NodeId;
            TxMsg.Len = 8;

            TxMsg.Data[0] = d0; //Instruction
            TxMsg.Data[1] = d1; //Index of rx object
            TxMsg.Data[2] = d2;
            TxMsg.Data[3] = d3; //Subindex of rx object
            TxMsg.Data[4] = d4; //Transmit Item
            TxMsg.Data[5] = d5; //Transmit Item
            TxMsg.Data[6] = d6; //Transmit Item
            TxMsg.Data[7] = d7; //Transmit Item

            if (Can.canSend(ref TxMsg) != ERR_OK)
            {
                Status = SDOStatus.SDO_ERROR;
            }
            TimeOutTicks = 0;
            return Status;
        }

        //Read object
        public SDOStatus Read(int index, byte subindex)
        {
            // Expedited upload request 0x40; the server's first reply decides between an expedited
            // value and a segmented upload. ReadSegment must already be false, as completion,
            // error and timeout leave it, or the first reply would be taken as a segment.
            TxMsg.ID = 0x600 + NodeId;
            TxMsg.Len = 8;

            TxMsg.Data[0] = 0x40; //Instruction
            TxMsg.Data[1] = (byte)(index & 0xff); //Index of rx object
            TxMsg.Data[2] = (byte)((index >> 8) & 0xff);
            TxMsg.Data[3] = (byte)(subindex & 0xff); //Subindex of rx object
            TxMsg.Data[4] = 0;
            TxMsg.Data[5] = 0;
            TxMsg.Data[6] = 0;
            TxMsg.Data[7] = 0;

            if (Can.canSend(ref TxMsg) == ERR_OK)
            {
                //1 Read
                Status = SDOStatus.SDO_READ;
            }
            else
            {
                //1 Read noWrite
                Status = SDOStatus.SDO_ERROR;
            }

            ReceiveDataTimer.Enabled = true;
            ReceiveDataTimer.Interval = 2;
            TimeOutTicks = 0;
            return Status;
        }
    }
}
