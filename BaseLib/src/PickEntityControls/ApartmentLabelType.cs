/*
 * Chooses whether an apartment is labelled as an office or as a flat.
 */
namespace BaseLib.PickEntityControls
{
    public enum ApartmentLabelType
    {
        Office,
        Flat
    }
}
