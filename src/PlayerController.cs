/*
 * Moves a UI object toward targetPos, which is set from outside, over about timeMax seconds by
 * sliding x and y from lastPos each frame. moveFlag marks a move in progress. On arrival the timer
 * is cleared and lastPos becomes the start of the next move.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private RectTransform rectTransform;
	public Vector3 nowPos;
	public Vector3 targetPos;
	public Vector3 lastPos;
	public float time;
	private const float timeMax = 0.05f;
	public bool moveFlag;


	/// <summary>
	/// Returns true only while no move is under way.
	/// </summary>
	public bool CheckMove(){
		if (moveFlag) return false;
		return true;
	}

	void Start ()
	{
		this.rectTransform = GetComponent<RectTransform>();
		// The target starts at the current position, so nothing moves until targetPos is changed.
		this.targetPos = this.rectTransform.localPosition;
		this.lastPos = this.targetPos;
		this.time = 0.0f;
		this.moveFlag = false;
	}

	void Update() {
		// Each frame works from lastPos, the start of the move, rather than from the current
		// position, so each step is an interpolation by elapsed fraction.
		this.nowPos = this.lastPos;

		// X座標を算出
		if (this.nowPos.x != this.targetPos.x) {
			this.moveFlag = true;
			// dis is the full distance of the move, and dis * time/timeMax is the offset from the
			// start. For example, a 100-unit move is 50 units along after 0.025 s.
			float dis = Mathf.Abs(this.lastPos.x - this.targetPos.x);
			this.time += Time.deltaTime;
			// The time is clamped at timeMax so that the last frame lands exactly on the target.
			if (this.time > timeMax) {
				this.time = timeMax;
				this.moveFlag = false;
			}

			if (this.nowPos.x < this.targetPos.x) {
				this.nowPos.x += dis * (this.time/timeMax);
				if (this.nowPos.x >= this.targetPos.x){
					this.nowPos.x = this.targetPos.x;
				}
			}else if (this.nowPos.x > this.targetPos.x){
				this.nowPos.x -= dis * (this.time/timeMax);
				if (this.nowPos.x <= this.targetPos.x){
					this.nowPos.x = this.targetPos.x;
				}
			}
			// 新しい座標にオブジェクトを移動させる
			this.rectTransform.localPosition = nowPos;
		}

		// 同様にY座標を算出
		if (this.nowPos.y != this.targetPos.y) {
			this.moveFlag = true;
			float dis = Mathf.Abs(this.lastPos.y - this.targetPos.y);
			this.time += Time.deltaTime;
			if (this.time > timeMax) {
				this.time = timeMax;
				this.moveFlag = false;
			}
			if (this.nowPos.y < this.targetPos.y) {
				this.nowPos.y += dis * (this.time/timeMax);
				if (this.nowPos.y >= this.targetPos.y){
					this.nowPos.y = this.targetPos.y;
				}
			}else if (this.nowPos.y > this.targetPos.y){
				this.nowPos.y -= dis * (this.time/timeMax);
				if (this.nowPos.y <= this.targetPos.y){
					this.nowPos.y = this.targetPos.y;
				}
			}
			// 新しい座標にオブジェクトを移動させる
			this.rectTransform.localPosition = nowPos;
		}
		
		// X座標もY座標も目的地に到着していたら、タイマーと前の座標をリセットする
		if (this.nowPos.x == this.targetPos.x && this.nowPos.y == this.targetPos.y) {
			this.time = 0.0f;
			this.lastPos = this.targetPos;
			this.moveFlag = false;
		}
	}
}
