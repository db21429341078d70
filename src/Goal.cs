/*
 * Data for one objective: a block colour, a goal type and a count. Colour and type are fixed at
 * construction, while Count has a public setter so callers can change it.
 */
using System;

[Serializable]
public class Goal {
    #region Private Variables
    BlockColorType blockColorType;
    GoalType goalType;
    int count;
    #endregion

    #region Constructor
    public Goal(BlockColorType blockColorType,GoalType goalType,int count) {
        this.blockColorType=blockColorType;
        this.goalType=goalType;
        this.count=count;
    }
    #endregion

    #region Properties
    public BlockColorType BlockColorType {
        get {
            return blockColorType;
        }
    }

    public GoalType GoalType {
        get {
            return goalType;
        }
    }

    public int Count {
        get {
            return count;
        }
        set {
            count=value;
        }
    }
    #endregion
}
