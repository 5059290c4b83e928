/*
 * Turns received text messages into numbered commands and queues them for a consumer in a ring of
 * 25 reused KommandoCAN slots. Each message is classified by its third character and a two-digit
 * length prefix; unreadable ones are still queued, with code 6 and bFehler set. AddRecievedData
 * scans under a lock only after Resume has cleared the stopped state, and GetNextCmd takes entries
 * out under the same lock. A returned KommandoCAN is the slot itself, so its fields change when
 * that slot is written again.
 */
using System;
using System.Diagnostics;

namespace RENRIREN_NAV_Simulator
{
   /// <summary>
   /// One message slot: command code, length and raw text, with bFehler marking entries that failed
   /// a check. Codes used by CanReadData are 1 F, 2 R, 3 C, 4 Q, 5 A, 6 unparsable and 7 I.
   /// </summary>
   public class KommandoCAN
    {
        int cmd;
        int laenge;
        string zeichen;
       public bool bFehler;

        /// <summary>
        /// Slots are created this way, flagged as an error with code 0 and empty text, and are
        /// later filled in place.
        /// </summary>
        public KommandoCAN()
        {
            bFehler = true;
            cmd = 0;
            laenge = 0;
            zeichen = "";
        }

        public KommandoCAN(int c, int l, string cs)
        {
            bFehler = false;
            cmd = c;
            laenge = l;
            zeichen = cs;
        }

        public int Cmd
        {
            get { return cmd; }
            // Assigning Cmd sets bFehler only when the text is null and never clears it;
            // CanReadData sets bFehler explicitly after filling a slot.
            set
            {
                cmd = value;
                if (zeichen == null)
                    bFehler = true;
            }
        }

        public int Laenge
        {
            get { return laenge; }
            set { laenge = value; }
        }

        public string Text
        {
            get { return zeichen; }
            set
            {
                zeichen = value;
                if (zeichen == null)
                    bFehler = true;
            }
        }
    }

    public class CanReadData
    {
        object thisLock = new object();
        private bool m_bStopped = true;
        /// <summary>
        /// m_nNextRingBuffer is the last written slot and m_nReadRingBuffer the last read one. Both
        /// start at 0, so slot 0 is first filled only after the write index wraps from 24.
        /// </summary>
        KommandoCAN[] m_cmds = new KommandoCAN[25];
        /// <summary>
        /// Number of unread messages, capped at 24 by ScanneCAN.
        /// </summary>
        int m_nAnzCmds = 0;
        int m_nReadRingBuffer = 0;
        int m_nNextRingBuffer = 0;
        
        public CanReadData()
        {
            m_bStopped = true;
            m_nAnzCmds = 0;
            m_nReadRingBuffer = 0;
            m_nNextRingBuffer = 0;
            
            for (int i = 0; i < 25; i++)
                m_cmds[i] = new KommandoCAN();
        }

        public int AnzCmds()
        {
            return m_nAnzCmds;
        }
        
        public void AddRecievedData(string csIn)
        {
            // Checked before taking the lock; while stopped, incoming text is dropped and not
            // counted.
            if (m_bStopped == true)
                return; // keine Befehle ausführen

            lock (thisLock)
            {
                ScanneCAN(csIn);
            }
        }

        /// <summary>
        /// Public and without a lock of its own; AddRecievedData is the path that serialises it
        /// with GetNextCmd. Returns false only for null or a full queue, and true whenever a slot
        /// was written, even as an error.
        /// </summary>
        public bool ScanneCAN(string csScan)
        {
            if (csScan == null)
                return false;

            Trace.AutoFlush = true;
            Trace.Indent();
            Trace.WriteLine(csScan);
            Trace.Unindent();

            // With 24 messages pending the message is refused, and count and write index stay as
            // they are.
            if (m_nAnzCmds > 23)
                return false;
            // The slot is claimed before any validation, so malformed text still becomes a queued
            // entry with code 6 and bFehler set.
            m_nAnzCmds++;
            m_nNextRingBuffer++;

            if (m_nNextRingBuffer > 24)
                m_nNextRingBuffer = 0;

            // Keeps the write index from landing on the read index, which GetNextCmd takes to mean
            // empty, by dropping the oldest unread slot.
            if (m_nNextRingBuffer == m_nReadRingBuffer)
                m_nReadRingBuffer++;
            if (m_nReadRingBuffer > 24)
                m_nReadRingBuffer = 0;

            // Too short to hold the two-character length and the command letter, e.g. "7F".
            if (csScan.Length < 3) // fehlerhafter String
            {
                m_cmds[m_nNextRingBuffer].Cmd = 6;
                m_cmds[m_nNextRingBuffer].Text = csScan;
                m_cmds[m_nNextRingBuffer].Laenge = csScan.Length;
                m_cmds[m_nNextRingBuffer].bFehler = true;
                return true;
            }

            if ((csScan[2] == 'F') ||
                (csScan[2] == 'Q') ||
                (csScan[2] == 'R') ||
                (csScan[2] == 'C') ||
                (csScan[2] == 'A') ||
                (csScan[2] == 'I') ) // Statement kann geparst werden
            {
                string csL = csScan.Substring(0,2); // Länge des Commandos zwischenspeichern

                // If the two characters are not digits, l is 0 and the message is stored as an
                // error.
                int l;
                Int32.TryParse(csL, out l);
                // Example: "07Q1234" gives l = 7 and length 7, and passes. Text is rejected only
                // when it is shorter than l - 2, so length 5 with l = 7 also passes. Only l from 4
                // to 99 is classified further.
                if (csScan.Length < (l-2)) // fehlerhafter String Länge größer als Text
                {
                    m_cmds[m_nNextRingBuffer].Cmd = 6;
                    m_cmds[m_nNextRingBuffer].Text = csScan;
                    m_cmds[m_nNextRingBuffer].Laenge = csScan.Length-2;
                    m_cmds[m_nNextRingBuffer].bFehler = true;
                    return true;
                }

                // Laenge der Befehlen muss plausibel sein
                if ((l > 3) && (l < 100)) 
                {
                    // Statement-Type extrahieren und parsen
                    switch (csScan[2]) // 3. Zeichen ist das Kommando
                    {

                        case 'F': // CommandCode Geschwindigkeitsparamter // mit Länge und Text in den Ringbuffer
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 1;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                m_cmds[m_nNextRingBuffer].bFehler = false;
                                return true;
                            }
                        case 'C': // CommandCode Einfahrbefehl
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 3;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                // C is valid only with l = 6, Q only with 7 and R only with 5;
                                // with any other length the entry is still queued, but flagged.
                                if (l == 6)
                                    m_cmds[m_nNextRingBuffer].bFehler = false;
                                else
                                    m_cmds[m_nNextRingBuffer].bFehler = true;
                                return true;
                            }
                        case 'Q': // CommandCode Anforderung  
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 4;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                if (l == 7)
                                    m_cmds[m_nNextRingBuffer].bFehler = false;
                                else
                                    m_cmds[m_nNextRingBuffer].bFehler = true;
                                return true;
                            }
                        case 'R': // CommandCode Anfahrbefehl
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 2;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                if (l == 5)
                                    m_cmds[m_nNextRingBuffer].bFehler = false;
                                else
                                    m_cmds[m_nNextRingBuffer].bFehler = true;
                                return true;
                            }
                        case 'A': // CommandCode AntwortCAN
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 5;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                // A entries are always queued with bFehler set.
                                m_cmds[m_nNextRingBuffer].bFehler = true;
                                return true;
                            }
                        case 'I': // CommandCode Info/Telegramm 
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 7;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = l;
                                m_cmds[m_nNextRingBuffer].bFehler = false;
                                return true;
                            }

                        default: // im Moment nur Error erkannt
                            {
                                m_cmds[m_nNextRingBuffer].Cmd = 6;
                                m_cmds[m_nNextRingBuffer].Text = csScan;
                                m_cmds[m_nNextRingBuffer].Laenge = csScan.Length;
                                m_cmds[m_nNextRingBuffer].bFehler = true;
                                return true;
                            }

                    }; // Ende switch Zeichen 3.
                } // geprüft wird, ob die Anzahl in einem i.O. Bereich liegt
                else // wenn die Anzahl außerhalb des Bereichs liegt
                {
                    // Reached for l outside 4 to 99, e.g. l = 3, or l = 0 from a non-numeric
                    // prefix.
                    m_cmds[m_nNextRingBuffer].Cmd = 6;
                    m_cmds[m_nNextRingBuffer].Text = csScan;
                    m_cmds[m_nNextRingBuffer].Laenge = csScan.Length;
                    m_cmds[m_nNextRingBuffer].bFehler = true;
                    return true;
                }
            }
            else // wenn das 3. Zeichen unbekannt ist
            {
                m_cmds[m_nNextRingBuffer].Cmd = 6;
                m_cmds[m_nNextRingBuffer].Text = csScan;
                m_cmds[m_nNextRingBuffer].Laenge = csScan.Length;
                m_cmds[m_nNextRingBuffer].bFehler = true;
                return true;
            }
        }

        /// <summary>
        /// Returns null when the count is below 1 or the indices are equal, and resets the count to
        /// 0 in both cases. Otherwise it steps the read index, wrapping after 24, and returns that
        /// slot; after one write from a fresh state it reads slot 1.
        /// </summary>
        public KommandoCAN GetNextCmd()
        {
            lock (thisLock)
            {
                if (m_nAnzCmds < 1)
                {
                    m_nAnzCmds = 0;
                    return null;
                }

                if (m_nNextRingBuffer == m_nReadRingBuffer) // Ringbuffer leer
                {
                    m_nAnzCmds = 0;
                    return null;
                }

                m_nAnzCmds--;
                m_nReadRingBuffer++;
                if (m_nReadRingBuffer > 24)
                    m_nReadRingBuffer = 0;

                return m_cmds[m_nReadRingBuffer];
            }
        }

        public void ClearData()
        {
            // Runs without the lock and leaves slot contents as they are; the next write goes to
            // slot 1.
            m_nAnzCmds = 0;
            m_nReadRingBuffer = 0;
            m_nNextRingBuffer = 0;
        }

        public void Stop()
        {
            // Only AddRecievedData checks this flag, so entries already queued can still be read.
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
