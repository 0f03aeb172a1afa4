/*
 * Enumeration of two codes: COMP as 0 and DEPT as 1.
 */
using System.Windows.Forms;

namespace Common
{
    public enum UserControlDefaultType
    {
        COMP = 0,
        DEPT = 1
    }
}
