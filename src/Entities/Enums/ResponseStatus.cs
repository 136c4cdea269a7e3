/*
 * Outcome codes Success, Fail and Error, with explicit values from 0 to 2.
 */
namespace TELMEVO.IoT.Data.Core.Entities.Enums;

public enum ResponseStatus
{
    Success=0,
    Fail=1,
    Error=2
}
