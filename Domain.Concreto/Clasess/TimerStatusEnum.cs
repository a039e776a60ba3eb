/*
 * Three timer states numbered 1 to 3, so a default zero matches none.
 */
namespace Domain.Concreto.Clasess
{
    public enum TimerStatusEnum
    {
        Green = 1,
        Orange = 2,
        Red = 3
    }
}
