/*
 * Declares a delegate type taking one untyped target and returning nothing.
 */
using CafeRemote.Core.CommonEnum;

namespace CafeRemote.Core.Controls
{
    public delegate void ControlInvoker(object target);

}
