/*
 * Computes a decaying velocity for inertial motion after a drag. Begin multiplies the measured
 * release velocity by the acceleration factor and starts only if the result is at least 3 pixels
 * per 16 ms frame; each Update then removes a fraction of the current velocity, taken from
 * GetDecayFactor, until its length falls below 0.2, when End raises Completed and resets the
 * state. Velocity is public for the caller to read after each Update, FittingVelocityFactor
 * rescales it, and IsReflected raises the decay.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// 慣性クラス
    /// </summary>
    public class InertialManager
    {
        /// <summary>慣性停止する移動量 [pixel]</summary>
        private const double stopVelocity = 0.2;

        /// <summary>初速度加速度</summary>
        private double inertialAcceleration;

        /// <summary>初速度加速度デフォルト</summary>
        private const double velocityAcceleration = 10;

        /// <summary>
        /// 初速限界値（低）[pixel/16ms]
        /// </summary>
        private const double minLimitVelocity = 3;

        /// <summary>
        /// 初速度（指数関数減速度に使う）
        /// </summary>
        private Vector decayVelocity;

        /// <summary>
        /// 速度(減速度)比(指数関数減速度係数）
        /// </summary>
        public double DecayFactor { get; set; }

        /// <summary>
        /// 慣性処理活性
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// 現在の慣性移動速度
        /// </summary>
        public Vector Velocity { get; private set; }

        /// <summary>
        /// [pixel/16ms]
        /// </summary>
        private Vector initialVelocity;

        /// <summary>
        /// 終了イベント
        /// </summary>
        public event EventHandler<EventArgs> Completed;

        /// <summary>
        /// 終了イベント発行
        /// </summary>
        /// <param name="e">個別引数</param>
        protected virtual void OnCompleted(EventArgs e)
        {
            if (Completed != null)
            {
                Completed(this, e);
            }
        }

        /// <summary>
        /// 跳ね返り要求フラグ
        /// </summary>
        public bool IsReflected { get; set; }

        /// <summary>
        /// ドラッグ中の入力デバイスへの参照
        /// </summary>
        public TouchDevice sourceDevice { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="decayFactor">指数関数減速度係数</param>
        public InertialManager(double decayFactor)
            : this(decayFactor, velocityAcceleration)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="decayFactor">指数関数減速度係数</param>
        /// <param name="inertialAcceleration">慣性初速度加速度</param>
        public InertialManager(double decayFactor, double inertialAcceleration)
        {
            this.DecayFactor = decayFactor;
            this.inertialAcceleration = inertialAcceleration;
            // Reset leaves the manager inactive, so Update does nothing until Begin succeeds.
            this.Reset();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Reset()
        {
            // Reset does not clear initialVelocity, so GetDecayFactor keeps classifying by the
            // speed given to the last Begin.
            this.Velocity = new Vector(0, 0);
            this.decayVelocity = new Vector(0, 0);
            this.IsActive = false;
            this.IsReflected = false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            if (this.IsActive)
            {
                // 減速
                this.decayVelocity = this.Velocity * this.GetDecayFactor();
                // A fixed fraction of the current velocity goes each call, so speed falls
                // geometrically: with an adjusted factor of 0.1 and a start of 10, lengths run 9,
                // 8.1, 7.29 and drop below 0.2 after 38 calls.
                this.Velocity -= this.decayVelocity;

                // 移動量が限界値以下になったら終了
                if (Math.Abs(this.Velocity.Length) < stopVelocity)
                {
                    this.End();
                }
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="frame">経過時間[mS](16mSを1フレームとして処理する)</param>
        public void Update(double frame)
        {
            if (this.IsActive)
            {
                // フレーム時間は200msを上限とする
                if( (frame > 200) ){
                    // Caps deltaFrame at 200 / 16 = 12.5 frames for a single call.
                    frame = 200;
                }

                // 秒間60FPS換算（OS性能・負荷により不定フレームになることがある）
                double deltaFrame = 1;

                // Zero or negative elapsed time counts as one frame rather than none.
                if (frame > 0)
                {
                    // Elapsed time is converted to 16 ms frames: 48 ms gives 3, so three times the
                    // per-frame fraction is removed.
                    deltaFrame = frame / 16;
                }

                // 経過フレーム分減速
                this.decayVelocity = this.Velocity * Math.Min(1, this.GetDecayFactor() * deltaFrame);
                // This is a linear approximation, so factor × deltaFrame is kept at most 1: a frame
                // long enough to take more than the whole velocity stops it, e.g. 0.2 × 12.5 = 2.5.
                this.Velocity -= this.decayVelocity;

                // 移動量が限界値以下になったら終了
                if (Math.Abs(this.Velocity.Length) < stopVelocity)
                {
                    this.End();
                }
            }
        }

        /// <summary>
        /// 開始
        /// </summary>
        /// <param name="velocity">瞬間速度</param>
        public void Begin(Vector velocity)
        {
            // The raw velocity is kept for GetDecayFactor; only the moving Velocity carries the
            // acceleration.
            this.initialVelocity = velocity;
            this.Velocity = velocity * inertialAcceleration;

            // With the default acceleration of 10, a release velocity of (0.2, 0.1) scales to a
            // length of about 2.24, below 3, so motion ends at once.
            if (this.Velocity.Length < minLimitVelocity)
            {
                this.Velocity = new Vector(0, 0);
                // End still raises Completed, so listeners learn of the finish for a start that
                // was too slow as well.
                this.End();
            }
            else
            {
                this.decayVelocity = this.Velocity * this.GetDecayFactor();
                this.IsActive = true;
            }
        }

        /// <summary>
        /// 運動量の補正係数を直接移動量に乗算する。
        /// </summary>
        /// <param name="factor">運動量補正係数</param>
        public void FittingVelocityFactor(double factor)
        {
            // Only the current velocity is scaled; initialVelocity, and so the slow-start
            // adjustment in GetDecayFactor, stays as Begin left it.
            this.Velocity *= factor;
            this.decayVelocity = this.Velocity * this.GetDecayFactor();
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void End()
        {
            // Completed is raised before Reset, so a handler called from Update still sees
            // IsActive true and the final small Velocity, while a Begin called from a handler is
            // undone by the Reset that follows.
            this.OnCompleted(EventArgs.Empty);
            this.Reset();
        }

        /// <summary>
        /// Moves DecayFactor toward 1 by a share of what remains, f + (1 − f) × adjustment: initial
        /// speeds under 1 add 0.06, under 2 add 0.05, otherwise nothing; with f = 0.1 and 0.06 the
        /// result is 0.1 + 0.9 × 0.06 = 0.154.
        /// </summary>
        public double GetDecayFactor()
        {
            // 元の減速係数
            double factor = DecayFactor;

            // 減速係数の調整量
            double decayAdjustment = 0;

            // 初速度が遅いものは減速を強める
            if (initialVelocity.Length < 1)
            {
                decayAdjustment = 0.06;
            }
            else if (initialVelocity.Length < 2)
            {
                decayAdjustment = 0.05;
            }

            // A reflection replaces the speed-based adjustment instead of adding to it, so the
            // largest adjustment is 0.06.
            if (this.IsReflected == true)
            {
                decayAdjustment = 0.06;
            }

            // 調整
            factor = factor + ((1 - factor) * decayAdjustment);

            return factor;
        }
    }
}
