/*
 * Declares a generic class over a comparable value type STATE and an FSM implementing IDDFsm.
 */
using System;

namespace RENLAVO
{
    public class DDState<STATE, FSM>
            where STATE : struct, IComparable
            where FSM : class, IDDFsm<STATE, FSM>
    {
    }
}
