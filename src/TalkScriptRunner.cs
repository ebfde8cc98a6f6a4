/*
 * Turns a loaded talk table into a queue of Say commands. Init fills the queue once, and
 * PopCommand hands the commands out in row order, returning null when the queue is empty.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TalkScriptRunner
{
    private const int ARG_COUNT = 4;

    public OOFormArray mArray;

    public Queue<LevelCommand> mCommandQueue = new Queue<LevelCommand>();

    public void Init(OOFormArray array)
    {
        mArray = array;
        FillCommandQueue();

    }

    private void FillCommandQueue()
    {
        mCommandQueue.Clear();
        // Starts at row 1, so row 0 is never read. Rows whose first cell is empty or starts with
        // // are skipped.
        for (int i = 1; i < mArray.mRowCount; ++i)
        {
            mArray.SetCurrentRow(i);
            if (mArray.GetString(0).StartsWith("//") || mArray.GetString(0) == string.Empty)
            {
                //comments
                continue;
            }

            LevelCommand command = new LevelCommand();
            command.mCommand = mArray.GetString(0);
            command.mArgs = new Hashtable();
            // Cells 1 to 4 become arg1 to arg4. Only commands named Say are kept; all other rows
            // are dropped.
            for (int argIndex = 1; argIndex <= ARG_COUNT; ++argIndex)
            {
                command.mArgs["arg" + argIndex.ToString()] = mArray.GetString(argIndex);
            }
            if (command.mCommand == "Say")
            {
                mCommandQueue.Enqueue(command);
            }
        }
    }

    public LevelCommand PopCommand()
    {
        if (mCommandQueue.Count <= 0)
        {
            return null;
        }
        return mCommandQueue.Dequeue();
    }

}
