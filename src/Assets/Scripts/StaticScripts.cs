using UnityEngine;
public static class StaticVariables
{
    public static bool forMobile; //for checking device is mobile or not
    public static bool multiPlayerGame;
    public static bool introShown; //once we show intro we save this varuiable so that it wont come again and again
    public static bool soundVal;
    public static int selectedLevel; // selected level number
    public static int selectedThemeNumber; // selected theme number
    public static int totalScore; // for total scores
    public static int unlockedLevels;
    public static int currentJacket; // current selected outfit
    public static int currenttattoo;
    public static int currentglouse;
    public static levelsData[] _levelsData;
    public static string unlockedStars; // unlocked Stars
    public static string unlockedGloues;
    public static string unlockedStrength; // unlocked superPowers in level
    public static string unlockedtattoos = "00000";
    public static string unlockedJackets;
    public static int currentPower; // selected superpower 0,1,2,3,4
    public static string tutoShown; // tutoshown done
    public static int currentNormalEnemyDead; // normalEnemies killed count
    public static int currentFatEnemyDead; // FatEnemies Killed count
    public static bool isDailyBonusAvaliable; // isDailyBonusAvaliable
    public static string _dailyBonusDaysCount; //  For retention purpose
    public static string _dailyBonusStrin; // retention purpose
    public static string _dailyBonusClaimed; //  For retention purpose
}
public enum gameState
{
    playing,
    levelCompleted,
    levelFailed
}
public enum Pages //0:Mainmenu 1:Settings 2:Upgrages 3:themeSelection 
//4:levlSelection 5:CharacterSelection 6:storeUI 
{
    Menu,
    Settings,
    Upgrades,
    ThemeSelection,
    LevlSelection,
    CharacterSelection,
    Store,
    levelComplete,
    levelFail,
    coinStore
}
public enum Campos
{
    p1, p2, p3, p4, p5
}
