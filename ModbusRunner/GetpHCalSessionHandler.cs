/*
 * Declares a callback that receives six float values, named p1 through p6.
 */
namespace ModbusRunner {
    internal delegate void GetpHCalSessionHandler(float p1, float p2, float p3, float p4, float p5, float p6);
}
