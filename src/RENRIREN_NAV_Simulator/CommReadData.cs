/*
 * Parses framed commands that arrive as text chunks. Each frame is '<', a two-digit decimal
 * length, a one-letter type and payload text, then '>'. AddRecievedData appends each chunk to a
 * raw buffer under a lock, drives a three-second timeout timer from the delimiters, and passes the
 * chunk to Scanne. Scanne's state machine fills Kommando slots in a 25-entry ring, and GetNextCmd
 * hands those slots out in order, while GetRecievedData drains the raw text separately. A new
 * reader starts stopped, so nothing is accepted until Resume has been called.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace RENRIREN_NAV_Simulator
{
    /// <summary>
    /// One parsed frame: command code, length field, payload text and an error flag. Each setter
    /// recomputes bFehler by comparing the text length with the length field, but Scanne assigns
    /// bFehler directly after its own checks, so the setters' result is often overwritten.
    /// </summary>
    public class Kommando
    {
        private int cmd;
        private int laenge;
        private string zeichen;

        /// <summary>
        /// True means the frame is not usable. GetNextCmd returns flagged slots as well, so callers
        /// must test this.
        /// </summary>
        public bool bFehler;

        public Kommando()
        {
            // Empty slots start flagged, so a slot that was never filled does not read as valid.
            bFehler = true;
            cmd = 0;
            laenge = 0;
            zeichen = "";
        }

        public Kommando(int c, int l, string cs)
        {
            bFehler = false;
            cmd = c;
            laenge = l;
            zeichen = cs;
        }

        public int Cmd
        {
            get
            {
                return cmd;
            }
            set
            {
                cmd = value;
                if (zeichen == null)
                {
                    bFehler = true;
                    return;
                }
                // Here the frame counts as valid when the text is four characters shorter than the
                // length field, for example length 7 with a four-character text.
                if (zeichen.Length == laenge - 4)
                {
                    bFehler = false;
                }
                else
                {
                    bFehler = true;
                }
                return;
            } //set
        }

        public int Laenge
        {
            get
            {
                return laenge;
            }
            set
            {
                laenge = value;
                if (zeichen == null)
                {
                    bFehler = true;
                    return;
                }
                // Here and in the Text setter the gap is five, for example length 9 with four
                // characters, so setting Laenge and then Cmd can change the flag.
                if (zeichen.Length == laenge - 5)
                {
                    bFehler = false;
                }
                else
                {
                    bFehler = true;
                }
                return;
            } //set
        }

        public string Text
        {
            get
            {
                return zeichen;
            }
            set
            {
                zeichen = value;
                if (zeichen == null)
                {
                    bFehler = true;
                    return;
                }
                if (zeichen.Length == laenge - 5)
                {
                    bFehler = false;
                }
                else
                {
                    bFehler = true;
                }
                return;
            } //set
        }
    }


    public class CommReadData
    {
        /// <summary>
        /// Guards m_csDaten and m_bDataRecieved between AddRecievedData and GetRecievedData. The
        /// parser state and the ring are not updated under it.
        /// </summary>
        private Object thisLock = new Object();
        private string m_csDaten;
        private string m_csRet;
        private bool m_bDataRecieved;
        private bool m_bStopped;

        private int m_nAnzCmds; //Anzahl empfangener Kommandos im RingBuffer
        private int m_nReadRingBuffer; //Kommando vom RingBuffer wird in m_cmds kopiert
        private int m_nNextRingBuffer; //Zum Einlesen des nächsten Kommandos in den RingBuffer

        private int m_nStatus; //Statvariable
        /// <summary>
        /// Ring of 25 reusable slots. Indices wrap from 24 back to 0, and each slot object is
        /// reused rather than replaced.
        /// </summary>
        private Kommando[] m_cmds = new Kommando[25];

        private System.Windows.Forms.Timer timeoutTimer;

        /// <summary>
        /// Set by the timer tick and consumed by AddRecievedData and Scanne.
        /// </summary>
        private bool bTimeOut;

        private System.Diagnostics.ConsoleTraceListener myWriter;

        /// <summary>
        /// Parser states: eStart waits for the tens digit, eZahl1 for the units digit, eZahl2 for
        /// the type letter, eTeleTyp for the first payload character, eSammler collects the rest,
        /// and eFertig follows a good frame.
        /// </summary>
        private enum Status
        {
            eFehler = 0,
            eProgStart = 1,
            eStart = 2,
            eZahl1 = 3,
            eZahl2 = 4,
            eTeleTyp = 5,
            eSammler = 6,
            eFertig = 7
        }

        public CommReadData()
        {
            myWriter = new ConsoleTraceListener();
            // Registers a console listener so the Trace output written in Scanne appears on the
            // console.
            Trace.Listeners.Add(myWriter);

            m_bDataRecieved = false;
            m_bStopped = true;
            m_nAnzCmds = 0;
            m_nStatus = (int)Status.eProgStart;
            m_nReadRingBuffer = 0;
            m_nNextRingBuffer = 0;
            
            // Every slot is filled, so the parser and GetNextCmd never meet a null entry.
            for(int i = 0; i < 25; i++)
            {
                m_cmds[i] = new Kommando();
            }

            timeoutTimer = new System.Windows.Forms.Timer();
            // The WinForms timer ticks repeatedly on the UI message loop until stopped; its tick
            // only raises bTimeOut.
            timeoutTimer.Interval = 3000; //3sek
            timeoutTimer.Tick += new EventHandler(this.timeoutTimer_Tick);
            bTimeOut = false;

        }

        private void timeoutTimer_Tick(object sender, EventArgs e)
        {
            bTimeOut = true;
        }

        public bool HasReceivedData()
        {
            return m_bDataRecieved;
        }

        public int AnzCmds()
        {
            return m_nAnzCmds;
        }

        public void AddRecievedData(string csIn)
        {
            // Chunks that arrive while stopped are dropped, not buffered.
            if (m_bStopped)
            {
                return;
            }
            lock (thisLock)
            {
                m_csDaten += csIn;
                m_bDataRecieved = true;
            }
            // A timeout from an earlier tick aborts the frame in progress: the next Scanne call
            // sees eFehler, flags the current slot and returns to waiting for '<'.
            if (bTimeOut)
            {
                timeoutTimer.Stop();
                bTimeOut = false;
                m_nStatus = (int)Status.eFehler;
            }
            // A start delimiter restarts the three-second window. STX and ETX only steer the
            // timer, because Scanne recognises only '<' and '>'. If one chunk holds both a start
            // and an end, the timer is started and then stopped.
            if (csIn.Contains('<') || csIn.Contains('\x02'))
            {
                timeoutTimer.Interval = 3000; //3sek
                timeoutTimer.Start();
                bTimeOut = false;
            }
            if (csIn.Contains('>') || csIn.Contains('\x03'))
            {
                timeoutTimer.Stop();
            }

            // Only the new chunk is parsed. The parser keeps its state between calls, so a frame
            // may span several chunks.
            Scanne(csIn);
        }

        public bool Scanne(string csScan)
        {
            if (csScan == null)
            {
                return false;
            }

            Trace.AutoFlush = true;
            Trace.Indent();
            Trace.WriteLine(csScan);
            Trace.Unindent();
            
            for (int i = 0; i < csScan.Length -1; i++)
            {
                switch (m_nStatus)
                {
                    case (int)Status.eProgStart:
                        if (csScan[i] == '<') //Anfang
                        {
                            // Opening a frame counts it and moves to a fresh slot at once, so the
                            // slot is counted even if the frame later fails. The first frame after
                            // construction or ClearData lands in slot 1, because the index moves
                            // before use.
                            ++m_nAnzCmds;
                            m_nNextRingBuffer += 1;
                            // More than 24 counted frames aborts this one instead of taking
                            // another slot.
                            if (m_nAnzCmds > 24)
                            {
                                m_nStatus = (int)Status.eFehler;
                            }
                            else
                            {
                                m_nStatus = (int)Status.eStart;
                            }
                            if (m_nNextRingBuffer > 24)
                            {
                                m_nNextRingBuffer = 0;
                            }
                        }
                        break;
                    case (int)Status.eStart:
                        byte c = (byte)(csScan[i]);
                        // Bytes 48 to 57 are '0' to '9'. Example: "<07F..." gives 10 * 0 here and
                        // adds 7 in the next state, so Laenge is 7.
                        if (c > 47 && c < 58) // Zahl?
                        {
                            m_cmds[m_nNextRingBuffer].Laenge = 10 * (c - '0');
                            m_nStatus = (int)Status.eZahl1;
                        }
                        else
                        {
                            m_nStatus = (int)Status.eFehler;
                        }
                        break;
                    case (int)Status.eZahl1:
                        byte d = (byte)(csScan[i]);
                        if (d > 47 && d < 58) // Zahl?
                        {
                            m_cmds[m_nNextRingBuffer].Laenge += (d - '0');
                            m_nStatus = (int)Status.eZahl2;
                            // Text is cleared only after the second digit, so a reused slot keeps
                            // its old text until then.
                            m_cmds[m_nNextRingBuffer].Text = "";
                        }
                        else
                        {
                            m_nStatus = (int)Status.eFehler;
                        }
                        break;
                    case (int)Status.eZahl2:
                        char e = csScan[i];
                        // Type letters map to codes F 1, R 2, C 3, Q 4, A 5 and I 7. Any other
                        // letter stores code 6 with the letter as text and aborts the frame.
                        if (e == 'C')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x03;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else if (e == 'F')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x01;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else if (e == 'A')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x05;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else if (e == 'R')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x02;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else if (e == 'Q')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x04;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else if (e == 'I')
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x07;
                            m_nStatus = (int)Status.eTeleTyp;
                        }
                        else
                        {
                            m_cmds[m_nNextRingBuffer].Cmd = 0x06;
                            m_cmds[m_nNextRingBuffer].Text = e.ToString();
                            m_nStatus = (int)Status.eFehler;
                        }
                        break;
                    case (int)Status.eTeleTyp:
                        // A second '<' before '>' aborts the frame.
                        if (csScan[i] == '<')
                        {
                            //Fehler
                            m_nStatus = (int)Status.eFehler;
                        }
                        else if (csScan[i] == '>')
                        {
                            //kein Befehl folgt
                            if (m_cmds[m_nNextRingBuffer].Cmd == 0x02)
                            {
                                // Only type R may close with no payload, whatever its length
                                // digits say; the length is not compared on this path.
                                m_cmds[m_nNextRingBuffer].bFehler = false;
                                m_nStatus = (int)Status.eFertig;
                            }
                            else
                            {
                                m_nStatus = (int)Status.eFehler;
                            }
                        }
                        else
                        {
                            // The first payload character starts the text and switches to
                            // collecting.
                            m_cmds[m_nNextRingBuffer].Text += csScan[i];
                            m_nStatus = (int)Status.eSammler;
                        }
                        break;
                    case (int)Status.eSammler:
                        if (csScan[i] == '<')
                        {
                            //Fehler
                            m_nStatus = (int)Status.eFehler;
                        }
                        else if (csScan[i] == '>')
                        {
                            //Ende
                            m_cmds[m_nNextRingBuffer].Text += '\0';
                            // A '\0' terminator is appended before the check, so Laenge minus 4
                            // counts the payload plus the terminator. Example: "<07Fabc>" gives
                            // abc plus terminator, length 4, which equals 7 - 4.
                            if (m_cmds[m_nNextRingBuffer].Text.Length == m_cmds[m_nNextRingBuffer].Laenge - 4)
                            {
                                //Richtig
                                m_cmds[m_nNextRingBuffer].bFehler = false;
                                m_nStatus = (int)Status.eFertig;
                            }
                            else if (m_cmds[m_nNextRingBuffer].Text.Contains('\x00'))
                            {
                                //Fehler bei zu langer Eingabe der Commandozeile
                                string[] split = m_cmds[m_nNextRingBuffer].Text.Split('\x00');
                                // A terminator was just appended, so this branch runs whenever the
                                // length check failed. Splitting at '\0' and joining the first two
                                // pieces removes one embedded NUL and drops anything after a
                                // second one: payload ab, NUL, cd becomes abcd plus terminator,
                                // length 5, which passes only if Laenge is 9.
                                m_cmds[m_nNextRingBuffer].Text = split[0] + split[1] + '\x00';
                                if (m_cmds[m_nNextRingBuffer].Text.Length == m_cmds[m_nNextRingBuffer].Laenge - 4)
                                {
                                    //Richtig
                                    m_cmds[m_nNextRingBuffer].bFehler = false;
                                    m_nStatus = (int)Status.eFertig;
                                }
                                else
                                {
                                    m_nStatus = (int)Status.eFehler;
                                }
                            }
                            else
                            {
                                m_nStatus = (int)Status.eFehler;
                            }
                        }
                        else
                        {
                            // Ordinary payload characters are collected until '>' arrives.
                            m_cmds[m_nNextRingBuffer].Text += csScan[i];
                        }
                        break;
                    case (int)Status.eFertig:
                        // After a completed frame, only '<' opens the next one. Anything else, such
                        // as digits or a line break following '>', is skipped up to the next '<',
                        // and the completed frame stays valid.
                        if (csScan[i] != '<')
                        {
                            //Bei ">433332...<" wird der String weitergesucht bis '<'
                            m_nStatus = (int)Status.eProgStart;
                        }
                        else
                        {
                            // A '<' directly after a good frame opens the next one without the
                            // 24-frame check used in eProgStart. If the write index reaches the
                            // read index, the read index moves forward one, so the oldest unread
                            // slot is skipped and reused.
                            ++m_nAnzCmds;
                            m_nNextRingBuffer += 1;
                            if (m_nNextRingBuffer > 24)
                            {
                                m_nNextRingBuffer = 0;
                            }
                            if (m_nNextRingBuffer == m_nReadRingBuffer)
                            {
                                ++m_nReadRingBuffer;
                            }
                            if (m_nReadRingBuffer > 24)
                            {
                                m_nReadRingBuffer = 0;
                            }
                            m_nStatus = (int)Status.eStart;
                        }
                        break;
                    case (int)Status.eFehler:
                        // Reached when AddRecievedData forced eFehler after a timeout. The current
                        // character is consumed and the slot is flagged, and the check below
                        // returns to eProgStart, so a '<' arriving as this character does not open
                        // a frame.
                        timeoutTimer.Stop();
                        m_cmds[m_nNextRingBuffer].bFehler = true;
                        break;
                    default: //Fehler
                        m_nStatus = (int)Status.eFehler;
                        break;
                }
                if (m_nStatus == (int)Status.eFehler)
                {
                    // Every error resumes at eProgStart and marks the current slot. That slot
                    // stays counted, so GetNextCmd still returns it, with bFehler set.
                    m_nStatus = (int)Status.eProgStart;
                    m_cmds[m_nNextRingBuffer].bFehler = true;
                }
                // A timeout seen mid-scan abandons the rest of this chunk and leaves the parser
                // state as it is.
                if (bTimeOut == true)
                {
                    timeoutTimer.Stop();
                    bTimeOut = false;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the accumulated raw text, empties the buffer and clears the received flag, all
        /// under the lock.
        /// </summary>
        public string GetRecievedData()
        {
            lock (thisLock)
            {
                m_csRet = m_csDaten;
                m_csDaten = "";
                m_bDataRecieved = false;
            }
            return m_csRet;
        }

        public Kommando GetNextCmd()
        {
            // Returns null when the count is zero or below, or when the read index has caught up
            // with the write index. In both cases the count is reset to 0, so the count and the
            // indices stay in step.
            if (m_nAnzCmds < 1)
            {
                m_nAnzCmds = 0;
                return null;
            }
            if (m_nNextRingBuffer == m_nReadRingBuffer)
            {
                m_nAnzCmds = 0;
                return null;
            }
            --m_nAnzCmds;

            // The read index points at the last slot handed out, so it is advanced before use. The
            // write index names the slot being filled, so a frame whose '<' has arrived but not
            // yet its '>' can already be returned here.
            ++m_nReadRingBuffer;
            if (m_nReadRingBuffer > 24)
            {
                m_nReadRingBuffer = 0;
            }
            // The returned object is the ring slot itself, and it is overwritten when the ring
            // wraps back to it.
            return m_cmds[m_nReadRingBuffer];
        }

        public void ClearData()
        {
            // Resets the indices, the count, the parser state and the raw buffer. The slot
            // objects, the timer, the timeout flag and the stopped flag are left as they are.
            m_nAnzCmds = 0;
            m_nStatus = (int)Status.eProgStart;
            m_nReadRingBuffer = 0;
            m_nNextRingBuffer = 0;
            m_bDataRecieved = false;
            m_csDaten = "";
        }

        public int GetDataLength()
        {
            // m_csDaten is null until the first chunk is appended or the buffer is cleared.
            if(m_csDaten == null)
            {
                return 0;
            }
            return m_csDaten.Length;
        }

        public void Stop()
        {
            m_bStopped = true;
        }

        public void Resume()
        {
            m_bStopped = false;
        }

        public bool IsStopped()
        {
            return m_bStopped;
        }
    }
}
