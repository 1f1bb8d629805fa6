/*
 * Callback type delivering one integer named time to its subscriber.
 */
namespace ModbusRunner
{
    delegate void GetwipperSessionHandler(int time);
}
