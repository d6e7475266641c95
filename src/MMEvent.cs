/// <summary>
/// Payload structs for game events, each carrying the cats, spot, level or currency value involved,
/// plus empty marker structs for events that need no data.
/// </summary>
public struct MMMoveCatEvent {
    public Cat cat;

    public MMMoveCatEvent(Cat _cat) {
        cat = _cat;
    }
}

public struct MMMergeCatEvent {
    public Cat cat1;
    public Cat cat2;

    public MMMergeCatEvent(Cat _cat1, Cat _cat2) {
        cat1 = _cat1;
        cat2 = _cat2;
    }
}

public struct MMSwapCatEvent {
    public Cat cat1;
    public Cat cat2;

    public MMSwapCatEvent(Cat _cat1, Cat _cat2) {
        cat1 = _cat1;
        cat2 = _cat2;
    }
}

public struct MMAssignCatToSpotEvent {
    public Cat cat;
    public Spot spot;

    public MMAssignCatToSpotEvent(Cat _cat, Spot _spot) {
        cat = _cat;
        spot = _spot;
    }
}
public struct MMBuyCatEvent {
    public Cat cat;

    public MMBuyCatEvent(Cat _cat) {
        cat = _cat;
    }
}

public struct MMAssignCatToRailEvent {
    public Cat cat;
    public Spot spot;

    public MMAssignCatToRailEvent(Cat _cat, Spot _spot) {
        cat = _cat;
        spot = _spot;
    }
}

/// <summary>
/// Carries the cat produced by a merge; MissionManager checks its level against cat-creation
/// missions.
/// </summary>
public struct MMFinishMergeCatEvent {
    public Cat newCat;

    public MMFinishMergeCatEvent(Cat _cat) {
        newCat = _cat;
    }
}

public struct MMLevelUpEvent {
    public int level;

    public MMLevelUpEvent(int _level) {
        level = _level;
    }
}

public struct MMEndStoryLine {
    public int id;

    public MMEndStoryLine(int _id) {
        id = _id;
    }
}

public struct MMUnlockCatEvent {
    public int newLevel;

    public MMUnlockCatEvent(int _newLevel) {
        newLevel = _newLevel;
    }
}

public struct MMOpenEggEvent {
    public Cat cat;

    public MMOpenEggEvent(Cat _cat) {
        cat = _cat;
    }
}

public struct MMGoldChangeEvent {
    public double newGold;

    public MMGoldChangeEvent(double _newGold) {
        newGold = _newGold;
    }
}

/// <summary>
/// Carries the new gem total rather than the amount added, as IAPSupport sends playerData.Gem after
/// adding to it.
/// </summary>
public struct MMGemChangeEvent {
    public double newGem;

    public MMGemChangeEvent(double _newGem) {
        newGem = _newGem;
    }
}

public struct SlideCameraEvent {
    public GameArea area;

    public SlideCameraEvent(GameArea _area) {
        area = _area;
    }
}

/// <summary>
/// Empty marker; CameraEffect turns its brightness filter off when it arrives.
/// </summary>
public struct MMFinishMoveCatEvent {
}

/// <summary>
/// Empty marker that MissionManager counts toward watch-ad missions.
/// </summary>
public struct WatchAdsEvent {
}

public struct BuyBoosterEvent {
}
