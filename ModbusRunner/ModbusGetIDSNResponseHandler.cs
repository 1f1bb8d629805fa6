/*
 * Public callback type delivering a byte id and byte array sn.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetIDSNResponseHandler(byte id ,byte[] sn);
}
