/*
 * Plays a host animation on the shared HostCanvas while this object is enabled, and hides it when
 * the object is disabled. OnEnable and OnDisable only record a pending action from the current
 * state. Update performs that action once a HostCanvas exists, so an enable that happens before
 * the canvas appears is applied on a later frame.
 */
using UnityEngine;
using Welrinor;

public class TriggerHostAnimation : MonoBehaviour 
{
    public HostTriggerNames trigger;
    public HostPosition position;
    private State currentState;
    public enum State
    {
        ENABLED,
        DISABLED,
    }
    public bool hideHostOnDisable = true;

    public enum Action
    {
        NONE,
        TO_ENABLE,
        TO_DISABLE,
    }
    private Action toAct;

    private void Awake()
    {
        // Starting as DISABLED makes the first OnEnable queue TO_ENABLE.
        currentState = State.DISABLED;
        toAct = Action.NONE;
    }

    private void OnEnable ()
    {
        if(currentState == State.ENABLED)
        {
            toAct = Action.NONE;
        }
        else if(currentState == State.DISABLED)
        {
            toAct = Action.TO_ENABLE;
        }
    }

    private void OnDisable()
    {
        // With hiding turned off, disabling leaves the host animation running.
        if(!hideHostOnDisable)
            return;

        if(currentState == State.ENABLED)
        {
            toAct = Action.TO_DISABLE;
        }
        else if(currentState == State.DISABLED)
        {
            toAct = Action.NONE;
        }

        // Unity does not call Update on a disabled behaviour, so it is run here directly. If no
        // HostCanvas exists yet, the pending action stays queued.
        Update();
    }

    private void Update()
    {
        if(toAct != Action.NONE && HostCanvas.HasInstance)
        {
            if(toAct == Action.TO_ENABLE)
            {
                HostCanvas.Instance.ShowAnim(trigger, position);
                currentState = State.ENABLED;
            }
            else if(toAct == Action.TO_DISABLE)
            {
                if(hideHostOnDisable)
                    HostCanvas.Instance.Hide();
                else
                    HostCanvas.Instance.Stop();

                currentState = State.DISABLED;
            }
            // Clearing the action after acting makes each transition happen once.
            toAct = Action.NONE;
        }
    }
}
