/*
 * Public callback type delivering one byte array named sn to subscribers.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetSONDEIDSNResponseHandler(byte[] sn );
}
