/*
 * Describes a tournament mode whose unlocked state is persisted under tournamentId plus _unlock.
 * It falls back to unlockedAtStart until that key is first saved.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TournamentInfo", menuName = "Scriptables/TournamentInfo", order = 5)]
public class TournamentInfo : ScriptableObject {
    public string tournamentId, tournamentName;
    public Sprite icon;
    public bool unlockedAtStart;
    public SetDifficult.difficulties difficulty;
    public int reward, price;

    public bool unlock {
        set { SerializationManager.SaveFile(tournamentId + "_unlock", value); }
        get { return SerializationManager.ReadFileBool(tournamentId + "_unlock", unlockedAtStart);
        }
    }
}
