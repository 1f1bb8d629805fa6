/*
 * Callback type delivering a single char array named sn to subscribers.
 */
namespace ModbusRunner
{
    delegate void GetSONDEIDSNSessionHandler(char[] sn);
}
