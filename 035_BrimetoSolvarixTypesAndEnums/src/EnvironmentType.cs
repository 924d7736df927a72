/*
 * Lists three environments; PROD has value 0, so default(EnvironmentType) is PROD.
 */
namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum EnvironmentType
    {
        PROD,
        STAGE,
        LOCAL_MACHINE_ANROID_EMULATOR
    }
}
