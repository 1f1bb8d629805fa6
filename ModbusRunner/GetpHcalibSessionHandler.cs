/*
 * Callback type delivering six float values, p1 through p6, at once.
 */
namespace ModbusRunner
{
    delegate void GetpHcalibSessionHandler(float p1, float p2, float p3, float p4, float p5, float p6);
}
