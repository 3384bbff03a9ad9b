/*
 * Drives the menu's strength-item purchase and equip flow and publishes the level table to shared
 * static state. Awake exposes the instance through a static field. Start selects item 1 and copies
 * the `levels` reference into `StaticVariables._levelsData`. Each buy method takes
 * `strengthCosts[selectedItem]` from `StaticVariables.totalScore`, sets the character at
 * `selectedItem` in the `unlockedStrength` flag string to '1', equips that item and saves all
 * three to PlayerPrefs. If the score is too low, it opens the store page instead. Every buy and
 * equip path ends in CheckUpdatesForCharacter, which shows or hides the equip button for the
 * current flag.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable so the `levels` array entries can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class levelsData
{
    public int target;
    public int hits;
    public int reward;
    public int time;
}
public class MenuUnlockElementCheck : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can reach this component; if several instances exist, the
    /// last one to wake wins.
    /// </summary>
    public static MenuUnlockElementCheck myScript;


    /// <summary>
    /// Start assigns this array to `StaticVariables._levelsData`. The array is a reference type, so
    /// later edits to either one are seen by both.
    /// </summary>
    public levelsData[] levels;
    /// <summary>
    /// Indexed by `selectedItem` in every buy method, so it needs an entry for each item index that
    /// can be selected, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public int[] strengthCosts;

    /// <summary>
    /// Index used both into `strengthCosts` and into the character positions of `unlockedStrength`
    /// and `unlockedtattoos`; Start sets it to 1.
    /// </summary>
    public int selectedItem;
    public string activepage;

    private void Awake()
    {
        myScript = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        activepage = "menu";
        selectedItem = 1;
        SetCurrentCharacterUpgrades();
        StaticVariables._levelsData = levels;
    }

    public void SetCurrentCharacterUpgrades()
    {
    }

    public void CheckUpdatesForCharacter()
    {


        // Any character other than '0' counts as unlocked. For example, with "0100" and
        // selectedItem 1 the flag is '1', so the cost text is cleared and the equip button is
        // shown.
        if (StaticVariables.unlockedStrength[selectedItem] != '0')
        {
            MenuManager._instance.upgradeCost.text = string.Empty;
            MenuManager._instance.equipBtn.SetActive(true);
            print("here buying");
        }
        else
        {
            MenuManager._instance.equipBtn.SetActive(false);
        }
    }

    public void OnUpgradeBuyButtonRitesh()
    {
        // Uses >=, so an exact balance is enough: a score of 500 against a cost of 500 leaves 0.
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            // Strings are immutable, so the flag is set in a char array and the string is rebuilt
            // from it.
            char[] strArrRit = StaticVariables.unlockedStrength.ToCharArray();
            strArrRit[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArrRit);
            // Each buy method saves the same `unlockedStrength` string, but under its own
            // PlayerPrefs key; this one uses `unlockedStrengthRit`.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrengthRit.ToString(), StaticVariables.unlockedStrength);

            // A purchase also equips the item at once, so no separate equip step is needed.
            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            // When the score is too low, the store page opens instead.
            OnStoreCall();
        }
        // Runs in both branches, so the buttons reflect the flag after a purchase and after a
        // failed one alike.
        CheckUpdatesForCharacter();
    }

    public void OnUpgradeBuyButtonZayed()
    {
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            Debug.Log("-----------------" );
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            char[] strArrZay = StaticVariables.unlockedStrength.ToCharArray();
            strArrZay[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArrZay);
            // Same flow as the method above, saved under the `unlockedStrengthZay` key.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrengthZay.ToString(), StaticVariables.unlockedStrength);

            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            OnStoreCall();
        }
        CheckUpdatesForCharacter();
    }

    public void OnUpgradeBuyButtonSohail()
    {
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            Debug.Log("-----------------");
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            char[] strArrSoh = StaticVariables.unlockedStrength.ToCharArray();
            strArrSoh[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArrSoh);
            // Same flow, saved under the `unlockedStrengthSoh` key.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrengthSoh.ToString(), StaticVariables.unlockedStrength);

            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            OnStoreCall();
        }
        CheckUpdatesForCharacter();
    }


    public void OnUpgradeBuyButtonSunilShetty()
    {
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            Debug.Log("-----------------");
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            char[] strArrSun = StaticVariables.unlockedStrength.ToCharArray();
            strArrSun[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArrSun);
            // Same flow, saved under the `unlockedStrengthSun` key.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrengthSun.ToString(), StaticVariables.unlockedStrength);

            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            OnStoreCall();
        }
        CheckUpdatesForCharacter();
    }

    public void OnUpgradeBuyButtonRahulDev()
    {
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            Debug.Log("-----------------");
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            char[] strArrRah = StaticVariables.unlockedStrength.ToCharArray();
            strArrRah[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArrRah);
            // Same flow, saved under the `unlockedStrengthRah` key.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrengthRah.ToString(), StaticVariables.unlockedStrength);

            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            OnStoreCall();
        }
        CheckUpdatesForCharacter();
    }
    public void OnUpgradeBuyButton()
    {
        if (StaticVariables.totalScore >= strengthCosts[selectedItem])
        {
            Debug.Log("-----------------");
            StaticVariables.totalScore -= strengthCosts[selectedItem];
            PlayerPrefs.SetInt(playerprefsStrings.totalScore.ToString(), StaticVariables.totalScore);

            char[] strArr = StaticVariables.unlockedStrength.ToCharArray();
            strArr[selectedItem] = '1';
            StaticVariables.unlockedStrength = new string(strArr);
            // Same flow, saved under the plain `unlockedStrength` key.
            PlayerPrefs.SetString(playerprefsStrings.unlockedStrength.ToString(), StaticVariables.unlockedStrength);

            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);

        }
        else
        {
            OnStoreCall();
        }
        CheckUpdatesForCharacter();
    }

    /// <summary>
    /// Unlocks and selects the tattoo at `selectedItem` with no score check and no PlayerPrefs
    /// write, so the change lives only in the static fields. It sets the buttons directly rather
    /// than through CheckUpdatesForCharacter.
    /// </summary>
    public void Videounlocktatoo()
    {
        
            char[] strArrsp = StaticVariables.unlockedtattoos.ToCharArray();
            strArrsp[selectedItem] = '1';
            StaticVariables.unlockedtattoos = new string(strArrsp);
            StaticVariables.currenttattoo = selectedItem;
        MenuManager._instance.upgradeBtn.SetActive(false);
        MenuManager._instance.equipBtn.SetActive(true);


    }
    void OnStoreCall()
    {
        MenuManager._instance.storePage.gameObject.SetActive(true);
        // Records that the store was opened from the upgrade page.
        MenuManager._instance.onfromUpgradePage = true;
    }

    public void SetEquipButton()
    {
        // Equips only when the item's flag is not '0'; a locked item leaves `currentPower`
        // unchanged, and the button state is still refreshed.
        if (StaticVariables.unlockedStrength.ToCharArray()[selectedItem] != '0')
        {
            StaticVariables.currentPower = selectedItem;
            PlayerPrefs.SetInt(playerprefsStrings.currentSelectedPower.ToString(), selectedItem);
        }
        CheckUpdatesForCharacter();
    }

}
