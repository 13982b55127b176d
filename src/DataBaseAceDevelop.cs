/*
 * Empty class; the static using brings GameConnectProt members into scope.
 */
using static PrilaLio.GameConnectProt;

public class DataBaseAceDevelop
{
}
