/*
 * Start chains two extension calls on an ExecutionTest. Each call drains a logging coroutine by
 * calling MoveNext in a loop instead of passing it to StartCoroutine.
 */
using UnityEngine;
using System.Collections;
public static class Execution {
	public static ExecutionTest Test1 (this ExecutionTest exec, float duration){
		Debug.Log ("called test1");
		IEnumerator routine = test1 (duration);
		// Outside Unity's scheduler, the yielded WaitForSeconds is only a returned value, so the
		// start and end logs print back to back with no wait.
		while (routine.MoveNext()) { }
		return exec;
	}

	static IEnumerator test1 (float duration){
		Debug.Log ("test1 start");
		yield return new WaitForSeconds (duration);
		Debug.Log ("test1 end");
	}
	
	public static ExecutionTest Test2 (this ExecutionTest exec, float duration){
		Debug.Log ("called test2");
		IEnumerator routine = test2 (duration);
		while (routine.MoveNext()) { }
		return exec;
		
	}
	
	static IEnumerator test2 (float duration){
		Debug.Log ("test2 start");
		yield return new WaitForSeconds (duration);
		Debug.Log ("test2 end");
		
	}


}
public class ExecutionTest : MonoBehaviour {
	public IEnumerator coroutine;
	void Start () {
		Debug.Log ("entered start");
		Do ()
			.Test1 (5f)
			.Test2 (5f);
	}

	void Update () {

	}
	public ExecutionTest Do() {
		Debug.Log ("entered do");
		return this;
	}
}
