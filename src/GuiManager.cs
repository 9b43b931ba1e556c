/*
 * Holds the game's shared state as static members: coin, hard coin, ticket and life counters
 * stored through SerializationManager, lazily loaded item and progression lists, and change
 * callbacks. Each counter getter reads its key with a default, and each setter saves and then
 * calls the matching Notify method, so listeners such as coin displays update after every write. A
 * compound update like coins += 100 therefore reads once, writes once and notifies once.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GuiManager
{
    #region Data
    public delegate void EventHandler();
    public delegate void EventHandlerInt(int i);
    
    /// <summary>
    /// These are plain public delegate fields, so subscribers add and remove with += and -=. Each
    /// Notify method checks for null because a field stays null while it has no subscribers.
    /// </summary>
    public static EventHandler OnChangeCoins;
    public static EventHandler OnChangeHardCoins;
    public static EventHandler OnChangeTickets;
    public static EventHandler OnChangeLives;
    public static EventHandlerInt OnEndGame;

    /// <summary>
    /// Upper bound for lives, and also the default passed when lives are read.
    /// </summary>
    public readonly static int maxLives = 10;
    #endregion

    #region Storage
    public static int coins
    {
        // 750 is the default passed for the coins key; hardCoins and tickets pass 0 and 1.
        get { return SerializationManager.ReadFileInt("coins", 750); }
        set
        {
            SerializationManager.SaveFile("coins", value);
            NotifyChangeCoins();
        }
    }

    public static int hardCoins
    {
        get { return SerializationManager.ReadFileInt("hardCoins", 0); }
        set
        {
            SerializationManager.SaveFile("hardCoins", value);
            NotifyChangeHardCoins();
        }
    }

    public static int tickets
    {
        get { return SerializationManager.ReadFileInt("tickets", 1); }
        set
        {
            SerializationManager.SaveFile("tickets", value);
            NotifyChangeTickets();
        }
    }

    public static int lives
    {
        get { return SerializationManager.ReadFileInt("lives", maxLives); }
        set
        {
            // Values are clamped to the range 0 to maxLives before saving: 12 stores 10 and -3
            // stores 0. Listeners are notified even when the stored value does not change.
            int clamped = value;
            if (value >= maxLives)
                clamped = maxLives; 

            if (clamped <= 0)
                clamped = 0;

            SerializationManager.SaveFile("lives", clamped);
            NotifyChangeLives();
        }
    }

    /// <summary>
    /// Each list below is built on first read from all assets of its type in a Resources folder,
    /// and the same list is returned afterwards. Callers that index by position, such as the
    /// customization slots, rely on the order Resources.LoadAll returns.
    /// </summary>
    static List<SkinInfo> skinsR;
    public static List<SkinInfo> skins
    {
        get
        {
            if (skinsR == null)
            {
                skinsR = new List<SkinInfo>();
                var resources = Resources.LoadAll<SkinInfo>("Skins");
                foreach (SkinInfo item in resources)
                {
                    skinsR.Add(item);
                }
            }
            return skinsR;
        }
        // Assigning null makes the next read load the folder again; assigning a list replaces the
        // cached one.
        set { skinsR = value; }
    }

    static List<FaceInfo> facesR;
    public static List<FaceInfo> faces
    {
        get
        {
            if (facesR == null)
            {
                facesR = new List<FaceInfo>();
                var resources = Resources.LoadAll<FaceInfo>("Faces");
                foreach (FaceInfo item in resources)
                {
                    facesR.Add(item);
                }
            }
            return facesR;
        }
        set { facesR = value; }
    }

    static List<HairInfo> hairsR;
    public static List<HairInfo> hairs
    {
        get
        {
            if (hairsR == null)
            {
                hairsR = new List<HairInfo>();
                var resources = Resources.LoadAll<HairInfo>("Hairs");
                foreach (HairInfo item in resources)
                {
                    hairsR.Add(item);
                }
            }
            return hairsR;
        }
        set { hairsR = value; }
    }

    static List<HelmetInfo> helmetsR;
    public static List<HelmetInfo> helmets
    {
        get
        {
            if (helmetsR == null)
            {
                helmetsR = new List<HelmetInfo>();
                var resources = Resources.LoadAll<HelmetInfo>("Helmets");
                foreach (HelmetInfo item in resources)
                {
                    helmetsR.Add(item);
                }
            }
            return helmetsR;
        }
        set { helmetsR = value; }

    }

    static List<WeaponInfo> weaponsR;
    public static List<WeaponInfo> weapons
    {
        get
        {
            if (weaponsR == null)
            {
                weaponsR = new List<WeaponInfo>();
                var resources = Resources.LoadAll<WeaponInfo>("Weapons");
                foreach (WeaponInfo item in resources)
                {
                    weaponsR.Add(item);
                }
            }
            return weaponsR;
        }
        set { weaponsR = value; }
    }

    static List<TournamentInfo> tournamentsR;
    public static List<TournamentInfo> tournaments
    {
        get
        {
            if (tournamentsR == null)
            {
                tournamentsR = new List<TournamentInfo>();
                var resources = Resources.LoadAll<TournamentInfo>("Tournaments");
                foreach (TournamentInfo item in resources)
                {
                    tournamentsR.Add(item);
                }
            }
            return tournamentsR;
        }
        set { tournamentsR = value; }
    }

    static List<RankInfo> ranksR;
    public static List<RankInfo> ranks
    {
        get
        {
            if (ranksR == null)
            {
                ranksR = new List<RankInfo>();
                var resources = Resources.LoadAll<RankInfo>("Ranks");
                foreach (RankInfo item in resources)
                {
                    ranksR.Add(item);
                }
            }
            return ranksR;
        }
        set { ranksR = value; }
    }
    #endregion

    /// <summary>
    /// Passes an int to every OnEndGame listener, with its meaning set by the caller.
    /// </summary>
    public static void NotifyEndGame(int i)
    {
        if (OnEndGame != null)
            OnEndGame(i);
    }

    public static void NotifyChangeCoins()
    {
        if (OnChangeCoins != null)
            OnChangeCoins();
    }

    public static void NotifyChangeHardCoins()
    {
        if (OnChangeHardCoins != null)
            OnChangeHardCoins();
    }

    public static void NotifyChangeTickets()
    {
        if (OnChangeTickets != null)
            OnChangeTickets();
    }

    public static void NotifyChangeLives()
    {
        if (OnChangeLives != null)
            OnChangeLives();
    }
}
