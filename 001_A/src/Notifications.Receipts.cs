using UnityEngine;

public partial class Notifications
{
    // After a progress reset the store's purchase records are read back, so the unlimited hints and
    // the Aztec theme that were bought stay in the new profile.
    public void ValidateReceipts()
    {
        if (!Unibiller.Initialised)
            return;

        PlayerProfile pp = ProfileManager.instance.playerProfile;
        pp.unlimitedHints |= Unibiller.GetPurchaseCount(BuildParameters.instance.idUnlimitedHints) > 0;
        pp.themeAztecUnlocked |= Unibiller.GetPurchaseCount(BuildParameters.instance.idAztecThemeUnlock) > 0;
    }
}
