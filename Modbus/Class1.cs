/*
 * Public empty class whose parameterless constructor performs no work.
 */
namespace Modbus
{
    public class Class1
    {
        public Class1()
        {

        }
    }
}
