/*
 * Picks an opponent display name at random and keeps it in currentName. The name comes either from
 * the built-in nickname list or from a list the caller supplies.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RivalNameManager {
    public static string currentName;

    public static void SetRandomName () {
        // Random.Range with int arguments excludes the upper bound, so every index from 0 to Count
        // - 1 is equally likely. An empty list still yields index 0, and indexing it throws
        // ArgumentOutOfRangeException.
        currentName = nicks[Random.Range(0, nicks.Count)];
    }
    /// <summary>
    /// Makes the same uniform pick over the caller's list, which must not be empty. Only the chosen
    /// string is stored, not the list.
    /// </summary>
    public static void SetRandomName (List<string> nameList) {
        currentName = nameList[Random.Range(0, nameList.Count)];
    }

    /// <summary>
    /// Default pool for the parameterless overload. Entries can be added or removed freely because
    /// the pick adapts to Count. A duplicated entry would simply raise that name's odds.
    /// </summary>
    public static List<string> nicks = new List<string>(){
        "DragonKiller77", "DarkDragon", "ShadowLight", "ese_bruno", "spraysolar", "cactusmon_12", "Perzonahe34", "perectus34", "horseluis", "JuanilloErTurdiga", "PotaheTerry", "dragonborn_11", "the_killer", "deckTrackerPro", "yellow_power",
        "laRabiaMusical", "jesus_dies_attheend", "PepeBrasas_cerdo", "marca_blanca", "sinRazon_aparente", "Zpopupuaff_kei", "Torino", "BlueRaider", "Dark_Knight", "King_Bull", "SuperDragonLord", "NelsonPit", "Zimes", "Lolo_Berrinche",
        "Niflheim", "DarkWarrior", "DarkFlameMaster", "Mike916", "Samus_GrandMother", "CaptainZZ", "MisterWistle22", "Marcus666", "Mephistos", "Diablo", "DarkDevil", "RedDiablo", "SuperGod", "God_was_here", "MrKetchup", "Master_Burger",
        "Campero_de_Pollo", "HotDogx99", "ZamuzingerZ", "Alice77", "Helen", "Heather", "Aria", "Phoenix", "Spectra", "Natasha", "Hannah", "Tony", "SaintMary", "TurboRock", "HeavyMetalDragon", "FullMetalCool", "Ragnarok666", "Pikacho29",
        "WeAreClosed_help", "MyBossWantToKillMe", "FullPainCrack", "MasterPicture", "PHPWizard", "Ms3", "Vozka", "ZooIzBeauty", "SaveTheWhales", "SaveTheKoalas", "SaveTheMermaids", "SaveTheDinosaurs", "SHF_MisterMaiz", "SHF_Cactus", "SHF_Ignus",
        "SHF_Zack", "SHF_Makoto", "SHF_Nyx", "SHF_Spark", "SHF_Hades", "SHF_Western", "SHF_Masked", "SHF_Ninja", "KKA_Sparrow", "KKA_Birday", "KKA_Azteka", "KKA_KOMaster", "KKA_Jack", "KKA_Jhon", "KKA_KingHong", "KKA_xPez", "KKA_Ocelot",
        "ILT_TurtleMaster", "ILT_NijaBro", "ILT_Karlos", "ILT_Bamboo", "ILT_ShieldHero", "ILT_Matt", "ILT_Kevin", "ILT_Garvey", "Banshee", "Lucas", "DrHood", "KebabPersky", "PhillipsKing", "Sugar55", "MustacheMan", "SuperBilly", "pink_Power",
        "Aurelio", "starkypanky", "superpipper", "spicyred", "platinum", "smurfAcc", "noobPro", "AkiraKing", "CD-ROM", "DVD_Condord", "MR_VHS", "Agostinho", "DeLima", "Rivaldinho", "Conan", "WizardPurple", "RoguePro", "JimRyu", "Gersio",
        "CandySweet", "SuperPower", "VirtualFlower", "Jack_Rackham", "Captain_Flint", "LongJhonSilver", "PeterCentralPerk", "PennyPennyPenny"
    };
}
