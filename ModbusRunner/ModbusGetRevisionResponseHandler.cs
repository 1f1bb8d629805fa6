/*
 * Public callback type delivering four bytes: hwmaj, hwmin, swmaj and swmin.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetRevisionResponseHandler(byte hwmaj,byte hwmin,byte swmaj,byte swmin);
}
