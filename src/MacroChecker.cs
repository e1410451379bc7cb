/*
 * Detects input repeated at identical positions. Each Check feeds the position to a main and a sub
 * MacroInfo, and each counts how often its stored positions recur. When the main window has both
 * expired and seen enough inputs, its most repeated entry moves into the sub window and the main
 * window starts over, so IsMacro can flag a count that built up across windows. Setting must run
 * first, because it creates both windows.
 */
using System.Collections.Generic;
using UnityEngine;

public class MacroChecker
{
    public bool isActive { get; private set; }
    public bool isMacro { get; private set; }

    public int macroCount;

    public class MacroInputData
    {
        public MacroInputData(Vector3 pos)
        {
            this.pos = pos;
        }

        public Vector3 pos { get; private set; }
    }

    public class MacroSaveData
    {
        public MacroSaveData(MacroInputData data)
        {
            this.data = data;
            this.equalsCount = 1;
        }

        public int equalsCount { get; private set; }
        public MacroInputData data { get; private set; }

        public void AddEqualsCount(int count)
        {
            this.equalsCount += count;
        }

        public bool IsEquals(MacroInputData inData)
        {
            // Positions must be exactly equal, so a difference of any size counts as a different
            // entry.
            if (this.data.pos.Equals(inData.pos))
                return true;

            return false;
        }
    }

    public class MacroInfo
    {
        public int capacity { get; set; }
        public int expireTime { get; set; }
        public int limitCount { get; set; }

        public int inputCount { get; set; }
        public int equalsCount { get; set; }

        public ExpireTimer expireTimer = new ExpireTimer();

        public List<MacroSaveData> lstData { get; set; }

        public MacroInfo(int capacity, int expireTime, int limitCount)
        {
            this.capacity = capacity;
            this.expireTime = expireTime;
            this.limitCount = limitCount;

            this.inputCount = 0;
            this.equalsCount = 1;

            this.expireTimer.Active(expireTime);

            this.lstData = new List<MacroSaveData>(capacity);
        }

        public void Push(MacroSaveData inData)
        {
            if (inData == null) return;

            lstData.Add(inData);
            if (this.equalsCount < inData.equalsCount)
            {
                this.equalsCount = inData.equalsCount;
            }
        }

        /// <summary>
        /// Counts the input, increments the first stored entry at the same position and raises the
        /// window's highest count to match it. An unseen position is stored only when isAdd is set
        /// and capacity is not reached. Example: with entry A at 1, a second A makes A 2 and
        /// equalsCount 2, and the call returns true.
        /// </summary>
        public bool Check(MacroInputData inData, bool isAdd)
        {
            inputCount++;
            foreach (var data in lstData)
            {
                if (data.IsEquals(inData))
                {
                    data.AddEqualsCount(1);

                    if (this.equalsCount <= data.equalsCount)
                    {
                        this.equalsCount = data.equalsCount;
                    }
                    return true;
                }
            }

            if (isAdd && lstData.Count < this.capacity)
            {
                lstData.Add(new MacroSaveData(inData));
            }

            return false;
        }

        public void Clear()
        {
            this.inputCount = 0;
            this.equalsCount = 1;
            lstData.Clear();
            this.expireTimer.Active(this.expireTime);
        }

        public bool IsReset()
        {
            // Both conditions are needed: a window that has expired but received fewer than
            // limitCount inputs keeps collecting.
            if (this.expireTimer.isExpire && this.limitCount <= this.inputCount)
            {
                return true;
            }

            return false;
        }

        public MacroSaveData GetTop()
        {
            // Returns the first entry whose count equals the window's highest, so ties go to the
            // entry stored earliest; an empty list gives null.
            foreach (var data in lstData)
            {
                if (data.equalsCount == this.equalsCount)
                {
                    return data;
                }
            }

            return null;
        }
    }

    public MacroInfo mainData;
    public MacroInfo subData;

    private int AddValue = 2;

    public void Setting(int macroCount, int capacity, int expireTime, int limitCount)
    {
        this.isActive = false;
        this.isMacro = false;

        this.macroCount = macroCount;
        this.mainData = new MacroInfo(capacity, expireTime, limitCount);
        this.subData = new MacroInfo(capacity, expireTime, limitCount);
    }

    public void Check(MacroInputData data)
    {
        this.mainData.Check(data, true);
        // The sub window never stores new positions here; it only counts repeats of entries pushed
        // into it from the main window.
        this.subData.Check(data, false);

        if (this.mainData.IsReset())
        {
            var saveData = this.mainData.GetTop();
            if (saveData != null)
            {
                this.subData.Push(saveData);
            }

            this.mainData.Clear();
        }
    }

    public void Restart()
    {
        this.isMacro = false;
        this.mainData.Clear();
        this.subData.Clear();
    }

    public bool IsMacro()
    {
        // Either window can set the flag: with macroCount 10, a main count or a sub count of 10
        // makes isMacro true.
        if(this.macroCount <= this.mainData.equalsCount)
        {
            this.isMacro = true;
        }
        else if(this.macroCount <= this.subData.equalsCount)
        {
            this.isMacro = true;
        }
        else
        {
            this.isMacro = false;
        }

        return this.isMacro;
    }

    public void OnActiveMacro(bool value)
    {
        isActive = value;
    }

    public void SetMacroCheckUp()
    {
        // Steps of AddValue (2) keep macroCount within bounds: this method lowers it only from 4
        // or more, so it stops at 2 or 3, and SetMacroCheckDown raises it only below 80, so it
        // stops at 80 or 81.
        if (this.macroCount < 4)
        {
            return;
        }

        this.macroCount -= this.AddValue;
    }

    public void SetMacroCheckDown()
    {
        if (80 <= this.macroCount)
        {
            return;
        }

        this.macroCount += this.AddValue;
    }
}
