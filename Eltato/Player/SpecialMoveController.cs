/*
 * Detects directional input sequences that end with a primary-skill press, and runs a callback
 * when they match the configured special commands. OnDirectional records each new cardinal input,
 * with the player's facing at that moment, into a buffer capped at ten entries.
 * OnPrimarySkillPressed consumes that buffer and compares its newest entries with the command
 * list. SetCommands turns input listening on, RemoveCommands turns it off, and Destroy disposes
 * the input source.
 */
using System;
using System.Collections.Generic;
using Eltato;
using Eltato.Data;
using Eltato.Inputs;
using Eltato.Player.References;
using UnityEngine;

public class SpecialMoveController
{
    private float TimeWindow => GameSettings.Player.ActionWindow.SpecialMoveInputWindow;
    private const int MaxMemory = 10;
    
    private readonly Action onExecuteSpecial;
    
    /// <summary>
    /// Each entry holds the raw input direction and the player's right vector at the moment it was
    /// recorded.
    /// </summary>
    private readonly List<(Vector2, Vector2)> commandsMemory = new((MaxMemory));

    private List<SpecialCommand> specialCommands = new();
    
    private Vector2 lastInputDirectional;
    private float previousTime;
    
    private readonly SpecialMoveInputs inputs;
    private readonly Transform playerTransform;

    public SpecialMoveController(Action onExecuteSpecial, Transform playerTransform)
    {
        this.onExecuteSpecial = onExecuteSpecial;
        this.playerTransform = playerTransform;
        
        inputs = new SpecialMoveInputs(false);
        inputs.OnPrimarySkillDown += OnPrimarySkillPressed;
        inputs.OnDirectional += OnDirectional;
    }

    public void SetCommands(List<SpecialCommand> commands)
    {
        if (commands.Count == 0)
        {
            RemoveCommands();
            return;
        }
        
        commandsMemory.Clear();
        // Negative infinity makes any elapsed time exceed the window. As a result, stale input is
        // cleared, and a skill press fails until a new direction is recorded.
        previousTime = float.NegativeInfinity;
        specialCommands = commands;
        inputs.SetActive(true);
    }

    public void RemoveCommands()
    {
        inputs.SetActive(false);
    }
    
    private void OnDirectional(Vector2 inputDirection)
    {
        if(!PlayerReference.InputActive) return;
        
        // The window is measured between consecutive recorded inputs, not over the whole sequence.
        if (Time.time - previousTime > TimeWindow)
        {
            commandsMemory.Clear();
        }
        
        // The last value is updated before the early return. So releasing to zero and then
        // pressing the same direction again counts as a new input, while a repeated identical
        // event does not.
        var stopInput = lastInputDirectional == inputDirection;
        var relativeInputCommand = CheckDirection(playerTransform.right, inputDirection);
        lastInputDirectional = inputDirection;
        
        if (stopInput || relativeInputCommand == SpecialCommand.None) 
            return;
        
        if (commandsMemory.Count >= MaxMemory)
        {
             commandsMemory.RemoveAt(0);
        }

        previousTime = Time.time;
        commandsMemory.Add((inputDirection, playerTransform.right));
    }

    private void OnPrimarySkillPressed()
    {
        // the primary skill has been pressed, it means that the player wants to execute the special move
        // so we need to check if the commands are correct, ignoring the older ones (since they could be considered invalid)

        var correctCommandsSequence = Time.time - previousTime <= TimeWindow;
        
        var validCommands = new List<(Vector2, Vector2)>(commandsMemory);
        commandsMemory.Clear();
        previousTime = float.NegativeInfinity;
        
        if(!correctCommandsSequence) return;
        
        // remove the first commands if we have more commands than the required
        if (validCommands.Count > specialCommands.Count)
        {
            // Only the newest entries are compared: a memory of Up, Down, Right checked against
            // two commands keeps Down, Right. A sequence longer than ten can never match.
            while (validCommands.Count > specialCommands.Count)
            {
                validCommands.RemoveAt(0);
            }
        }
        
        // if we don't have enough commands to execute the special move, return
        if(validCommands.Count < specialCommands.Count)
            return;
        
        // Every entry is read against the facing of the first one. For example, facing left (right
        // = (-1,0)), the commands Down then Left match the inputs (0,-1) then (1,0).
        var playerRight = validCommands[0].Item2; // use the player right when the first command was pressed
        for (var i = 0; i < validCommands.Count; i++)
        {
            var relativeCommand = CheckDirection(playerRight, validCommands[i].Item1);
            if(relativeCommand != specialCommands[i]) return;
        }
        
        onExecuteSpecial.Invoke();
    }

    private SpecialCommand CheckDirection(Vector2 playerRight, Vector2 inputDirection)
    {
        if (inputDirection == Vector2.up) return SpecialCommand.Up;
        if (inputDirection == Vector2.down) return SpecialCommand.Down;
        if (inputDirection == -playerRight) return SpecialCommand.Left;
        if (inputDirection == playerRight) return SpecialCommand.Right;

        return SpecialCommand.None;
    }
    
    public void Destroy()
    {
        inputs.Dispose();
    }
}
