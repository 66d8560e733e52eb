public enum GameStates { OnPlay }

public enum ItemType { Meat, AnimalSkin }

/// <summary>
/// In this order: AnimalBotController's animation speed is the value divided by two.
/// </summary>
public enum BotState { Idle, Walk, Run, Attack, Death }

/// <summary>
/// Indexes PlayerData.counterKilled.
/// </summary>
public enum BotType { Animal, Fish }

public enum BotAggressiveness { Calm, Aggressive, Weak, Flee }
