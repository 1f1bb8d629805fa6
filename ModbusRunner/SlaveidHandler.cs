/*
 * Declares a callback that receives one byte value, passed as idslv.
 */
namespace ModbusRunner {
    internal delegate void SlaveidHandler(byte idslv);
}
