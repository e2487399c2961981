/*
 * Sends an avatar along an ordered list of path nodes, unlocking nodes from input. Start locks
 * every node, unlocks node zero and pops the avatar onto it. While the avatar is IDLE, key 1
 * unlocks the next node and moves there. The Horizontal axis moves to the neighbouring node only
 * if that node is already unlocked, and holding Shoot unlocks everything. currentIndex,
 * indexTarget and _target carry the choice between these steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class script_pathController : MonoBehaviour {

	public List<GameObject> nodes;
	public AudioClip _unlockSFX;
	public GameObject _unlockVFX;
	private GameObject _target;
	public GameObject TARGET
	{
		get{return _target;}
		set{_target = value;}
	}
	public GameObject _avatar;

	int currentIndex;
	int indexTarget;
	float timerIdleCurrent;
	float sensitivity = 0.0019f;
	float timerIdleMax = 3.0f;
	bool isTimerIdleEnabled = true;

	void Start () {
		LockAll();
		// currentIndex is still zero and LockAll already unlocked node zero, so this only re-sets
		// the flag and fires no event.
		TargetUnlock(currentIndex);
		_avatar.GetComponent<script_avatarController>().PopToTarget();
	}
	

	void Update () 
	{
		HandleInput();
	}

	bool TargetValidate(int index)
	{
		if(nodes[index].GetComponent<script_pathNode>().IsUnlocked())
			return true;
		else
			return false;
	}

	void TargetUnlock(int index)
	{
		if(!nodes[index].GetComponent<script_pathNode>().IsUnlocked())
		{
			// The event fires only when a node goes from locked to unlocked, so re-unlocking an
			// open node plays no effects and leaves the avatar alone.
			UnlockEvent(index);
		}
		nodes[index].GetComponent<script_pathNode>().SetUnlocked(true);
	}

	void TargetLock(int index)
	{
		nodes[index].GetComponent<script_pathNode>().SetUnlocked(false);
	}

	void UnlockEvent(int index)
	{
		//Fire off an SFX and VFX
		if(this.audio && _unlockSFX)
			this.audio.PlayOneShot(_unlockSFX);

		if(_unlockVFX)
			Instantiate(_unlockVFX,nodes[index].transform.position,Quaternion.identity);
		
		//Turn green
		nodes[index].renderer.material.color = Color.green;
		// Unlocking also sets the shared _target that SetAvatarTargetAndMove hands to the avatar,
		// and the index of the node the avatar is sent to.
		_target = nodes[index];
		currentIndex = index;
		_avatar.GetComponent<script_avatarController>().SetTarget(_target);
		_avatar.GetComponent<script_avatarController>()._currentState = script_avatarController.AVATAR_STATE.MOVING;
	}

	void LockAll()
	{
		for (int i = 0; i < nodes.Count; i++) 
		{
			nodes[i].GetComponent<script_pathNode>().SetID(i);
			nodes[i].renderer.material.color = Color.red;
			nodes[i].GetComponent<script_pathNode>().ResetNode();
		}
		TargetUnlock(0);
		_avatar.GetComponent<script_avatarController>().SetTarget(nodes[0]);
		_avatar.GetComponent<script_avatarController>().PopToTarget();
	}

	void UnlockAll()
	{
		for (int i = 0; i < nodes.Count; i++) 
		{
			nodes[i].renderer.material.color = Color.green;
			// Each still-locked node fires its own unlock event in index order, so the avatar ends
			// up heading to the last node unlocked here.
			TargetUnlock(i);
		}
	}

	void HandleInput()
	{
		script_avatarController.AVATAR_STATE currentState = _avatar.GetComponent<script_avatarController>()._currentState;

		if(currentState == script_avatarController.AVATAR_STATE.IDLE)
		{
			AvatarIdle();
		}

		if(Input.GetButton("Shoot"))
		{
			UnlockAll();
		}

		else if(Input.GetButton("Shoot"))
		{
			LockAll();
		}

		else if(Input.GetKey(KeyCode.Alpha1) && currentState == script_avatarController.AVATAR_STATE.IDLE)
		{
			
			indexTarget = Mathf.Clamp((currentIndex + 1),0,nodes.Count-1);
			if(!TargetValidate(indexTarget))
			{
				TargetUnlock(indexTarget);
				SetAvatarTargetAndMove();
			}
		}

		//Jump to previous
		else if(Input.GetAxisRaw("Horizontal") < -sensitivity && currentState == script_avatarController.AVATAR_STATE.IDLE)
		{
			// _target is set first because SetAvatarTargetAndMove hands _target to the avatar; if
			// the candidate is locked, it reverts to the current node.
			indexTarget = Mathf.Clamp((currentIndex - 1),0,nodes.Count-1);				
			_target = nodes[indexTarget];
			if(TargetValidate(indexTarget))
				SetAvatarTargetAndMove();
			else
			{
				_target = nodes[currentIndex];
			}
		}
		//Jump to next
		else if(Input.GetAxisRaw("Horizontal") > sensitivity && currentState == script_avatarController.AVATAR_STATE.IDLE)
		{
			indexTarget = Mathf.Clamp((currentIndex + 1),0,nodes.Count-1);
			_target = nodes[indexTarget]; 
			if(TargetValidate(indexTarget))
				SetAvatarTargetAndMove();
			else
			{
				_target = nodes[currentIndex];
			}
		}
	}

	void SetAvatarTargetAndMove()
	{
		currentIndex = indexTarget;
		isTimerIdleEnabled = true;
		_avatar.GetComponent<script_avatarController>().SetTarget(_target);
		_avatar.GetComponent<script_avatarController>()._currentState = script_avatarController.AVATAR_STATE.MOVING;
	}

	void AvatarIdle()
	{
		// AvatarIdle runs only while the avatar is IDLE. With frames of 0.5 s, the timer reaches
		// 3.5 on the seventh frame, the eighth frame resets and disables it, and from the ninth
		// frame node information shows every frame until SetAvatarTargetAndMove re-enables the
		// timer.
		if(timerIdleCurrent <= timerIdleMax && isTimerIdleEnabled)
		{
			timerIdleCurrent += Time.deltaTime;
		}
		else if(isTimerIdleEnabled)
		{
			timerIdleCurrent = 0;
			isTimerIdleEnabled = false;

		}
		else 
		{
			_target.GetComponent<script_pathNode>().DisplayNodeInformation();
		}
	}
}
