/*
 * Answers SDO requests for one node: frames on 0x600 plus NodeId are turned into replies in place
 * and sent back on 0x580 plus NodeId. Reads and expedited writes are passed to the handler given
 * to the constructor, which fills in or accepts an SdoType. With no handler, or when the handler
 * ends with Type UNKNOWN, an abort frame is sent instead. A segmented download spans several
 * frames: the 0x21 request allocates a buffer, SegSdo and ReadIdx carry the position between
 * frames, and the finished buffer goes to the handler after the last segment.
 */
using CanApi2Function;
using static CanApi2;

namespace SdoFunction
{
    class SdoServer
    {
        /// <summary>
        /// Set once in the constructor and called synchronously. For reads it must fill Type and
        /// Value of the SdoType it gets; for writes, setting Type to UNKNOWN rejects the write.
        /// </summary>
        private event ServerDataReceiveEventHandler SdoDataRecv;
        private uint NodeId = 0;
        private CanFkt Can = null;

        /// <summary>
        /// SegSdo is non-null only while a segmented download is open, from the 0x21 frame until
        /// the final segment or an overflow abort; ReadIdx is the next buffer position to fill.
        /// </summary>
        SdoType SegSdo = null;
        int ReadIdx;

        public SdoServer(uint n, CanFkt c, ServerDataReceiveEventHandler eh)
        {
            NodeId = n;
            SdoDataRecv = eh;
            Can = c;
            // Every received frame is passed to ReceiveSdoData; only those for 0x600 plus NodeId
            // are answered.
            Can.CanDataRx += ReceiveSdoData;
        }

        private void ReceiveSdoData(TCANMsg msg)
        {
            // The unsigned difference is cast to int; e.g. NodeId 5 and ID 0x605 give 0x600, the
            // only case handled.
            int rcvid = (int)(msg.ID - NodeId);
            // Any exception while handling a frame, whether from a short Data array or from the
            // handler, is discarded, and that frame gets no reply unless one was already sent.
            try
            {
                switch (rcvid)
                {
                    case 0x600:
                        //Aplication write or read object from Server
                        msg.ID -= 0x80;
                        if (msg.Data[0] == 0x40)
                        {
                            //Read Object in Server
                            SdoType RdSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3]);
                            if (SdoDataRecv != null)
                            {
                                this.SdoDataRecv(SDOStatus.SDO_READ, RdSdo);

                                if (RdSdo.Type == SdoDataType.UNKNOWN)
                                {
                                    WriteError(msg);
                                }
                                else
                                {
                                    // A Type other than UNKNOWN and BYTE1 to BYTE4 matches no
                                    // branch, so the reply goes out with command byte 0x40
                                    // unchanged.
                                    if (RdSdo.Type == SdoDataType.BYTE1)
                                    {
                                        // 0x4F, 0x4B, 0x47 and 0x43 mark 1, 2, 3 and 4 valid
                                        // bytes, and unused bytes are zeroed. Example: BYTE2 with
                                        // Value 0x1234 sends 0x4B, index, subindex, 0x34, 0x12, 0,
                                        // 0.
                                        msg.Data[0] = 0x4F;
                                        msg.Data[4] = (byte)(RdSdo.Value & 0xff);
                                        msg.Data[5] = msg.Data[6] = msg.Data[7] = 0;
                                    }
                                    else if (RdSdo.Type == SdoDataType.BYTE2)
                                    {
                                        msg.Data[0] = 0x4B;
                                        msg.Data[4] = (byte)(RdSdo.Value & 0xff);
                                        msg.Data[5] = (byte)((RdSdo.Value >> 8) & 0xff);
                                        msg.Data[6] = msg.Data[7] = 0;
                                    }
                                    else if (RdSdo.Type == SdoDataType.BYTE3)
                                    {
                                        msg.Data[0] = 0x47;
                                        msg.Data[4] = (byte)(RdSdo.Value & 0xff);
                                        msg.Data[5] = (byte)((RdSdo.Value >> 8) & 0xff);
                                        msg.Data[6] = (byte)((RdSdo.Value >> 16) & 0xff);
                                        msg.Data[7] = 0;
                                    }
                                    else if (RdSdo.Type == SdoDataType.BYTE4)
                                    {
                                        msg.Data[0] = 0x43;
                                        msg.Data[4] = (byte)(RdSdo.Value & 0xff);
                                        msg.Data[5] = (byte)((RdSdo.Value >> 8) & 0xff);
                                        msg.Data[6] = (byte)((RdSdo.Value >> 16) & 0xff);
                                        msg.Data[7] = (byte)((RdSdo.Value >> 24) & 0xFF);
                                    }
                                
                                    WriteSdoAnswer(msg);
                                }
                            }
                            else
                            {
                                // With no handler every read request is aborted, and the write
                                // branches below do the same.
                                WriteError(msg);
                            }
                        }
                        else if (msg.Data[0] == 0x2F)
                        {
                            //Write Byte to Server
                            SdoType WrSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3], msg.Data[4],SdoDataType.BYTE1);
                            if (SdoDataRecv != null)
                            {
                                this.SdoDataRecv(SDOStatus.SDO_WRITE, WrSdo);
                                if (WrSdo.Type == SdoDataType.UNKNOWN)
                                {
                                    WriteError(msg);
                                }
                                else
                                {
                                    // 0x60 is the download acknowledgement; the rest of the frame
                                    // goes back as received.
                                    msg.Data[0] = 0x60;
                                    WriteSdoAnswer(msg);
                                }
                            }
                            else
                            {
                                WriteError(msg);
                            }
                        }
                        else if (msg.Data[0] == 0x2B)
                        {
                            //Write 2 Byte to Server
                            SdoType WrSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3], msg.Data[4] + msg.Data[5] * 0x100, SdoDataType.BYTE2);
                            if (SdoDataRecv != null)
                            {
                                this.SdoDataRecv(SDOStatus.SDO_WRITE, WrSdo);
                                if (WrSdo.Type == SdoDataType.UNKNOWN)
                                {
                                    WriteError(msg);
                                }
                                else
                                {
                                    msg.Data[0] = 0x60;
                                    WriteSdoAnswer(msg);
                                }
                            }
                            else
                            {
                                WriteError(msg);
                            }
                        }
                        else if (msg.Data[0] == 0x23)
                        {
                            //Write 4 Byte to Server
                            SdoType WrSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3], msg.Data[4] + msg.Data[5] * 0x100 + msg.Data[6] * 0x100 * 0x100 + msg.Data[7] * 0x100 * 0x100 * 0x100, SdoDataType.BYTE4);
                            if (SdoDataRecv != null)
                            {
                                // Four-byte and three-byte writes also pass the raw bytes in
                                // buffer, and for them the handler is called with SDO_WRITE_SEG
                                // rather than SDO_WRITE.
                                WrSdo.buffer = new byte[4];
                                WrSdo.buffer[0] = msg.Data[4];
                                WrSdo.buffer[1] = msg.Data[5];
                                WrSdo.buffer[2] = msg.Data[6];
                                WrSdo.buffer[3] = msg.Data[7];
                                this.SdoDataRecv(SDOStatus.SDO_WRITE_SEG, WrSdo);
                                if (WrSdo.Type == SdoDataType.UNKNOWN)
                                {
                                    WriteError(msg);
                                }
                                else
                                {
                                    msg.Data[0] = 0x60;
                                    WriteSdoAnswer(msg);
                                }
                            }
                            else
                            {
                                WriteError(msg);
                            }
                        }
                        else if (msg.Data[0] == 0x27)
                        {
                            //Write 3 Byte to Server
                            SdoType WrSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3], msg.Data[4] + msg.Data[5] * 0x100 + msg.Data[6] * 0x100 * 0x100, SdoDataType.BYTE3);
                            if (SdoDataRecv != null)
                            {
                                WrSdo.buffer = new byte[4];
                                WrSdo.buffer[0] = msg.Data[4];
                                WrSdo.buffer[1] = msg.Data[5];
                                WrSdo.buffer[2] = msg.Data[6];
                                // Byte 3 is unused for a three-byte write; zeroing msg.Data[7]
                                // also clears it in the acknowledgement.
                                WrSdo.buffer[3] = msg.Data[7] = 0;
                                this.SdoDataRecv(SDOStatus.SDO_WRITE_SEG, WrSdo);
                                if (WrSdo.Type == SdoDataType.UNKNOWN)
                                {
                                    WriteError(msg);
                                }
                                else
                                {
                                    msg.Data[0] = 0x60;
                                    WriteSdoAnswer(msg);
                                }
                            }
                            else
                            {
                                WriteError(msg);
                            }
                        }
                        else if (msg.Data[0] == 0x21)
                        {
                            //Write Norm Segment to Server

                            //Rx 21 index(LowByte) index(HighByte) subindex count(LowByte) count(HighByte)
                            //Tx 60 index(LowByte) index(HighByte) subindex 00 00 00 00
                            SegSdo = new SdoType(msg.Data[1] + msg.Data[2] * 0x100, msg.Data[3]);
                            // A 0x21 request is accepted without calling the handler. The buffer
                            // is sized from Data[4..5] (e.g. 0x0A, 0x00 gives 10 bytes), and any
                            // unfinished download is dropped; the handler sees the object only
                            // after the last segment.
                            SegSdo.buffer = new byte[msg.Data[4] + msg.Data[5] * 0x100];
                            msg.Data[0] = 0x60;
                            WriteSdoAnswer(msg);
                            // ReadIdx is reset after the reply is sent; from here on, segments are
                            // accepted because SegSdo is set.
                            ReadIdx = 0;
                        }
                        else if (this.SegSdo != null)
                        {
                            // Other command bytes are treated as download segments only while
                            // SegSdo is open; otherwise the frame gets no reply. A low nibble of 0
                            // means a full seven-byte segment that is not the last.
                            if ((msg.Data[0] & 0x0f) == 0)
                            {
                                ////Rx 00 DataSeg(7Byte)
                                ////Tx 20
                                if (ReadIdx + 7 > SegSdo.buffer.Length)
                                {
                                    // A segment that would run past the announced length closes
                                    // the download and sends an abort; a zero-length download
                                    // therefore aborts on its first segment.
                                    SegSdo = null;
                                    WriteError(msg);
                                    break;
                                }
                                SegSdo.buffer[ReadIdx++] = msg.Data[1];
                                SegSdo.buffer[ReadIdx++] = msg.Data[2];
                                SegSdo.buffer[ReadIdx++] = msg.Data[3];
                                SegSdo.buffer[ReadIdx++] = msg.Data[4];
                                SegSdo.buffer[ReadIdx++] = msg.Data[5];
                                SegSdo.buffer[ReadIdx++] = msg.Data[6];
                                SegSdo.buffer[ReadIdx++] = msg.Data[7];

                                // Adding 0x20 turns 0x00 into 0x20 and 0x10 into 0x30, so the
                                // acknowledgement keeps the segment's toggle bit.
                                msg.Data[0] += 0x20;
                                msg.Data[1] = msg.Data[2] = msg.Data[3] = msg.Data[4] = msg.Data[5] = msg.Data[6] = msg.Data[7] = 0;
                                WriteSdoAnswer(msg);
                            }
                            else
                            {
                                // Last segment: bits 1-3 give the unused bytes. Example: 0x19
                                // gives (9-1)/2 = 4 unused, so cnt is 3; 0x01 or 0x11 gives 7.
                                byte cnt = (byte)(7 - ((msg.Data[0] & 0x0f) - 1) / 2);
                                if (ReadIdx + cnt > SegSdo.buffer.Length)
                                {
                                    SegSdo = null;
                                    WriteError(msg);
                                    break;
                                }
                                for (int i = 0; i < cnt; i++)
                                {
                                    SegSdo.buffer[ReadIdx++] = msg.Data[i + 1];
                                }
                                // Masking keeps only the toggle: 0x19 + 0x20 = 0x39, sent as 0x30.
                                msg.Data[0] = (byte)((msg.Data[0] + 0x20) & 0xf0);
                                msg.Data[1] = msg.Data[2] = msg.Data[3] = msg.Data[4] = msg.Data[5] = msg.Data[6] = msg.Data[7] = 0;

                                WriteSdoAnswer(msg);
                                if (SdoDataRecv != null)
                                {
                                    // The handler gets the whole buffer only after the last
                                    // acknowledgement has gone out, so its Type setting is not
                                    // read for this download.
                                    this.SdoDataRecv(SDOStatus.SDO_WRITE_SEG, SegSdo);
                                }
                                // Clearing SegSdo ends the download; later segment frames are
                                // ignored until a new 0x21.
                                SegSdo = null;
                                //Rx 0d DataSeg (7-(n-1) Byte)
                                //Tx 3d
                            }

                        }

                        break;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns the request into an abort reply in place. Callers have already lowered msg.ID to
        /// the reply ID, and bytes 1-3 still hold the index and subindex.
        /// </summary>
        void WriteError(TCANMsg msg)
        {
            // Every rejection sends command byte 0x80 with abort code 0x08000000 (general error).
            msg.Data[0] = 0x80;
            msg.Data[4] = msg.Data[5] = msg.Data[6] = 0;
            msg.Data[7] = 0x08;
            WriteSdoAnswer(msg);
        }
        ///////////////////////////////
        // Sends a 8byte SDO data
        // Return: SDO_WRITE = SDO written
        //         SDO_ERROR = Write error
        private SDOStatus WriteSdoAnswer(TCANMsg msg)
        {
            // A return value of ERR_OK from canSend means the frame was queued; anything else is
            // reported as an error. Callers here ignore the result.
            if (Can.canSend(ref msg) == ERR_OK)
            {
                return SDOStatus.SDO_WRITE;
            }
            else
            {
                return SDOStatus.SDO_ERROR;
            }
        }
    }
}
