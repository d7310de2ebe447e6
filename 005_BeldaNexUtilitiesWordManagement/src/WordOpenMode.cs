/*
 * Gives two choices, Single and Multiple, for an open mode.
 */
using System;

namespace BeldaNex.Utilities.WordManagement
{
    public enum WordOpenMode
    {
        Single,
        Multiple
    }
}
