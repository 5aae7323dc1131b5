using UnityEngine;

[System.Serializable]
    public class GameControl {
    [System.NonSerialized]
    private static GameControl instance;
    [System.NonSerialized]
    public static bool isBoosted;
    [System.NonSerialized]
    public static bool NosCollected;
    public int Speed;
    public int NormalSpeed;
    public int TopSpeed;
    [System.NonSerialized]
    public static int score;
    [System.NonSerialized]
    public static int coins;
    public bool isCrashed;
    public bool VolumeOn;
    [System.NonSerialized]
    public static float TruckPosY;
    [System.NonSerialized]
    public static float CarPosY;
    /// <summary>
    /// Private, so instances are only made through GetInstance.
    /// </summary>
    GameControl() {
        Speed = 100;
        NormalSpeed = 100;
        TopSpeed = 350;
        VolumeOn = true;
        // Assigning the static score here means the first GetInstance call also clears any score
        // added before it.
        score = 0;
    }
    [System.NonSerialized]
    public static string FIRST_START_KEY = "first_start";
    [System.NonSerialized]
    public static string PLAYER_EXISTS_KEY = "player_exists";
    [System.NonSerialized]
    public static string PLAYER_NAME_KEY = "player_name";
    [System.NonSerialized]
    public static string BEST_SCORE_KEY = "best_score";
    [System.NonSerialized]
    public static string COINS_KEY = "coins_collected";
    [System.NonSerialized]
    public static string GAME_BESTSCORED_PLAYER_KEY = "game_bestscored_player";
    [System.NonSerialized]
    public static string GAME_BESTSCORE_KEY = "game_bestscore";
    [System.NonSerialized]
    public static string ActiveTrack = "Track2_1";
    [System.NonSerialized]
    public static int viewDistance = 600;
    [System.NonSerialized]
    public static int destroyAfterDistance = 100;
    [System.NonSerialized]
    public static float distanceToCover = 40;
    [System.NonSerialized]
    public static string PlayerCar = "RoadStream";
    [System.NonSerialized]
    public static float TruckPosRight = -43.2185f;
    [System.NonSerialized]
    public static float TruckPosLeft = -72.46499f;
    [System.NonSerialized]
    public static float TruckPosCenter = -58.78091f;
    [System.NonSerialized]
    public static float CarPosRight = -43.46674f;
    [System.NonSerialized]
    public static float CarPosLeft = -73.88641f;
    [System.NonSerialized]
    public static float CarPosCenter = -58.72127f;
    public static GameControl GetInstance() {
        // Lazy creation is not locked, so it is meant to be called only from Unity's main thread.
        if (instance == null) {
            instance = new GameControl();
        }
        return instance;
    }

    //Function to set player current in use in the game
    public virtual void SetPlayer(string player) {
        PlayerCar = player;
    }

    //Function to add coins when coins are collecte
    public virtual void AddCoins() {
        // Each pickup is worth a fixed 10 coins, whatever the car's speed.
        coins += 10;
    }

    //Function to add score
    public virtual void AddScore(int scoreToAdd) {
        score += scoreToAdd;
    }

    //Function to get current score
    public static int GetScore() {
        return score;
    }

    //Function to set both speed and max speed of the car
    public virtual void SetSpeedLimits(int normalSpeed, int topSpeed) {
        // Speed starts at the normal value, so a boost has to raise it toward TopSpeed itself.
        Speed = normalSpeed;
        NormalSpeed = normalSpeed;
        TopSpeed = topSpeed;
    }

    //Function to reset Game Data on a new game
    public virtual void ResetGameData() {
        // Speed, boost and crash fields are not reset here; callers reset those separately.
        score = 0;
        coins = 0;
        // Must match the initial value of ActiveTrack so every new round starts on the same track.
        ActiveTrack = "Track2_1";
    }

    //Function to set size of the font based on the screen width and height
    public static int GetFontSize(int Ratio) {
        // Integer division: Min(width, height) is divided by Ratio, so 1080 / 20 gives 54 and
        // 1080 / 25 gives 43, with the remainder dropped. A Ratio of zero throws
        // DivideByZeroException.
        return Mathf.Min(Screen.width, Screen.height) / Ratio;
    }
}
