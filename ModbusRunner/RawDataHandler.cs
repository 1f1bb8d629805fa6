/*
 * Public callback type delivering one raw byte array to subscribers.
 */
namespace ModbusRunner
{
    public delegate void RawDataHandler(byte[] rawdata);
}
