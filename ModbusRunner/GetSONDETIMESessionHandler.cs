/*
 * Callback type delivering one string parameter named time to subscribers.
 */
namespace ModbusRunner
{
    delegate void GetSONDETIMESessionHandler(string time);
}
