/*
 * Callback type delivering a byte id and a char array sn.
 */
namespace ModbusRunner
{
    delegate void GetIDSNSessionHandler(byte id,char[] sn);
}
