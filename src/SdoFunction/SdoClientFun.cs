using System;

namespace SdoFunction
{
    /// <summary>
    /// Members run 0 to 10 without gaps, so a status can be passed as a plain int and cast back.
    /// </summary>
    public enum SDOStatus : int      // SDO status:
    {
        SDO_OK = 0,                /// OK - SDO is Ready after SDO write/read sequence done.
        SDO_WRITE = 1,             /// SDO internal only - SDO is processing writing.
        SDO_WRITE_SEG = 2,         /// NOTIFICATION - SDO is waiting for loading segData while SDO is able to process SDO_WRITE_Seg_DONE.
        SDO_WRITE_DONE = 3,        /// SDO internal only - SDO is done with writing.
        SDO_WRITE_ERROR = 4,       /// ERROR - SDO is detecing a write error except for TIMOUT. Use Reset function to reactivate.
        SDO_READ = 5,              /// SDO internal only - SDO is only processing reading.
        SDO_READ_DONE = 6,         /// SDO internal only - SDO is done with reading.
        SDO_READ_SEG_DONE = 7,     /// NOTIFICATION - SDO is waiting for clearing segData while SDO is able to process SDO_READIING_SEG.
        SDO_READ_ERROR = 8,        /// ERROR - SDO is detecing a read error except for TIMOUT. Use Reset function to load again.
        SDO_ERROR = 9,             /// ERROR - SDO is detecing an error. Use Reset function to reactivate.
        SDO_TIMEOUT = 10           /// TIMEOUT - SDO is waiting for a response from a node
    }

    /// <summary>
    /// For BYTE1 to BYTE4 the value equals the byte count. NOT_EXIST is -1 to keep it apart from
    /// UNKNOWN at 0.
    /// </summary>
    public enum SdoDataType : int // Value <-> Data mapping:
    {
        NOT_EXIST = -1,            /// No value
        UNKNOWN = 0,                /// Unknow value
        BYTE1 = 1,                 /// @value --> byte[0]
        BYTE2 = 2,                 /// @value --> byte[1] + (@value) * 256
        BYTE3 = 3,                 /// @value --> byte[2] + (@value) * 256
        BYTE4 = 4,                 /// @value --> byte[3] + (@value) * 256
        SEGMENT = 5
    };

    /// <summary>
    /// This matches SdoDataType only from 0 to 4. At 5 one has STRING and the other SEGMENT, so an
    /// int cast between the two keeps its meaning only up to 4.
    /// </summary>
    public enum SdoDataSize : int // Value <-> Data mapping:
    {
        NONE = 0,
        BYTE1 = 1,                 /// @value --> byte
        BYTE2 = 2,                 /// @value --> short int (word)
        BYTE3 = 3,                 /// @value --> int (trible)
        BYTE4 = 4,                 /// @value --> long (4 bytes)
        STRING = 5,                /// @value --> char[]
        ARRAY = 6                  /// @value --> valueType[]
    };

    /// <summary>
    /// This delegate defines the event handler for the receiving can data.
    /// </summary>
    public delegate void ClientDataReceiveEventHandler(SDOStatus status);

    /// <summary>
    /// This delegate defines the event handler for the receiving can data.
    /// </summary>
    public delegate void ServerDataReceiveEventHandler(SDOStatus status, Object sdo);
   
}
