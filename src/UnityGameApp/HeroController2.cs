/*
 * Moves a CharacterController runner by moveDirection, a world-space velocity that Update pulls
 * down with gravity and applies each frame. Input methods turn, step, jump, slide or start the
 * run, and most of them return early unless the state is Running and the hero is alive. Jump,
 * slide and death each shrink the capsule and record state, and each matching exit restores the
 * cached height and center. Trigger contacts record the current ground block and collect coins and
 * lives. An enemy costs a life and resets the hero onto that block, and the finish starts a dance.
 */
using Assets.Scripts.Common;
using Assets.Scripts.World;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityGameApp
{
    [RequireComponent(typeof(CharacterController))]
    [RequireComponent(typeof(Transform))]
    [RequireComponent(typeof(Animator))]
    public class HeroController2 : MonoBehaviour
    {
        private static class AnimatorParameters
        {
            public const string Speed = "Speed";
            public const string Idle = "Idle";
            public const string Walk = "Walk";
            public const string Run = "Run";
            public const string RunFast = "RunFast";
            public const string LeftStep = "LeftStep";
            public const string RightStep = "RightStep";
            public const string LeftTurn = "LeftStep";
            public const string RightTurn = "RightStep";
            public const string Jump = "Jump";
            public const string BigJump = "BigJump";
            public const string Slide = "Slide";
            public const string Roll = "Roll";
            public const string Fall = "Fall";
            public const string Win = "Win";
            public const string Dance = "Dance";
            public const string UpStairs = "UpStairs";
            public const string DownStairs = "DownStairs";
            public const string OnGround = "OnGround";
            public const string DanceType = "DanceType";
        }

        private Animator _animator;
        private CharacterController _characterController;
        /// <summary>
        /// Optional effect prefabs; each is checked for null before it is spawned.
        /// </summary>
        public GameObject FinishEffect;
        public GameObject FailEffect;
        private Transform _transform;
        private GameGUIController _gameGuiController;
        private FollowCameraController _cameraController;
        /// <summary>
        /// Parent of the last ground trigger entered. The enemy-hit handler reads it, so a ground
        /// trigger must be entered before any enemy contact.
        /// </summary>
        private GameObject _currentGround;
        /// <summary>
        /// ShowHitEffect picks indices 0 to 5. Null entries are skipped, and a list with fewer than
        /// six entries makes some picks throw, which the catch turns into no effect.
        /// </summary>
        public List<GameObject> HitEffects;

        private bool _run;
        private float _turn;
        private bool _jump;
        private bool _slide;

        /// <summary>
        /// Subtracted from vertical speed each second until the speed drops to about -10.
        /// </summary>
        private float gravity = 10f;
        /// <summary>
        /// A slide ends after more than 2 units of travel along world z from posZ or along x from posX.
        /// </summary>
        private float slideLimit = 2f;
        private float stepLimit = 0.4f;
        /// <summary>
        /// A jump ends once the hero is more than 0.8 above or below the height Jump recorded in
        /// posY.
        /// </summary>
        private float jumpLimit = 0.8f;
        /// <summary>
        /// Forward speed set by StartMove and both turns.
        /// </summary>
        private float horizontalSpeed = 4f;
        private float slideSpeed = 3f;
        /// <summary>
        /// Take-off speed of a jump. With gravity 10 the hero rises for 0.3 s and peaks about 0.45
        /// above take-off, below jumpLimit, so landing normally ends the jump.
        /// </summary>
        private float verticalSpeed = 3f;
        /// <summary>
        /// Each MoveLeft or MoveRight call adds another 5 along the sides. Only the turns clear x,
        /// and StartMove clears only z.
        /// </summary>
        private float speedLeftRight = 5f;

        /// <summary>
        /// posX and posZ hold where the current slide began. posY holds the take-off height of the
        /// last jump, or the starting height before any jump.
        /// </summary>
        float posX;
        float posY;
        float posZ;
        /// <summary>
        /// Seconds spent dead. Tap revives the hero only after more than 1 s.
        /// </summary>
        float _deadTime;

        /// <summary>
        /// Standing capsule size read in Start. Every exit from jump, slide or death restores it.
        /// </summary>
        float height;
        Vector3 center;
        /// <summary>
        /// Velocity in units per second; Update scales it by Time.deltaTime before passing it to
        /// Move.
        /// </summary>
        Vector3 moveDirection;
        Vector3 targetPosition;

        bool _dead;

        // Use this for initialization
        void Start()
        {
            _animator = GetComponent<Animator>();
            _characterController = GetComponent<CharacterController>();
            _transform = GetComponent<Transform>();
            moveDirection = Vector3.zero;
            posX = _transform.position.x;
            posY = _transform.position.y;
            
            center = _characterController.center;
            height = _characterController.height;

            // Start needs an object tagged as the GUI that carries a GameGUIController.
            _gameGuiController = GameObject.FindGameObjectsWithTag(ItemTags.GUI).FirstOrDefault().GetComponent<GameGUIController>();
        }

        // Update is called once per frame
        void Update()
        {
            // The timer only runs while dead; reviving resets it to 0.
            if (_dead)
            {
                _deadTime += Time.deltaTime;
            }

            if (_slide && !_dead)
            {
                // For example, a slide started at z 10 ends once z passes 12 or drops below 8, or
                // once x moves more than 2 from posX.
                if (Mathf.Abs(_transform.position.z - posZ) > slideLimit || Mathf.Abs(_transform.position.x - posX) > slideLimit)
                {
                    ScaleCapsuleForSlide(false);
                }
            }
            // The animator is updated before moving, so it reflects the velocity and grounding
            // from the previous Move.
            UpdateAnimator();

            // Gravity stops once vertical speed is at or below -10, so falls level off near -10.
            // Starting from -9.9 at 60 fps, one more step gives about -10.07. The -15 added on
            // death already lies past this cap.
            if (moveDirection.y > -10)
            {
                moveDirection.y -= gravity * Time.deltaTime;
            }

            _characterController.Move(moveDirection * Time.deltaTime);

            // && binds tighter than ||, so the jump ends on a height change over jumpLimit, or
            // when jumping and grounded, and never while dead. ScaleCapsuleForJump(false) does
            // nothing unless a jump is active.
            if (_dead == false && (Mathf.Abs(_transform.position.y - posY) > jumpLimit || _jump && _characterController.isGrounded))
            {
                ScaleCapsuleForJump(false);
            }
        }

        /// <summary>
        /// Dividing both height and center by 3 keeps the capsule's base in place when it starts at
        /// the feet. For example, height 1.8 with center y 0.9 becomes 0.6 and 0.3, and the bottom
        /// stays at 0.
        /// </summary>
        private void ScaleCapsuleForSlide(bool slide)
        {
            if (slide)
            {
                if (_slide)
                {
                    return;
                }
                SoundManagerController.instance.PlaySound(Sounds.Slide);
                _characterController.height = _characterController.height / 3f;
                _characterController.center = _characterController.center / 3f;
                posZ = transform.position.z;
                posX = transform.position.x;
                _slide = true;
                // The faster animation only lasts while grounded, because UpdateAnimator sets the
                // speed back to 1 whenever the hero is airborne.
                _animator.speed = 1.5f;
            }
            else
            {
                _characterController.height = height;
                _characterController.center = center;
                _animator.speed = 1f;
                _slide = false;
            }
        }

        private void ScaleCapsuleForJump(bool jump)
        {
            if (jump)
            {
                // A jump needs to start from the ground, with no jump already active and the hero
                // alive.
                if (_jump || !_characterController.isGrounded || _dead)
                {
                    return;
                }

                _jump = true;
                // Vertical speed is cleared before the take-off speed is added, so a jump always
                // starts at exactly verticalSpeed upward.
                moveDirection.y = 0;
                moveDirection = moveDirection + (_transform.up * verticalSpeed);
                _characterController.height = _characterController.height / 2f;
                // Halves the height and raises the center by half the new height. For example,
                // height 1.8 with center y 0.9 becomes 0.9 and 1.35, so the capsule spans 0.9 to
                // 1.8: the top stays put and the feet are lifted.
                _characterController.center = new Vector3(_characterController.center.x, _characterController.center.y + _characterController.height / 2f, _characterController.center.z);
            }
            else
            {
                if (_jump && !_dead)
                {
                    moveDirection.y = 0;
                    _jump = false;
                    _characterController.height = height;
                    _characterController.center = center;
                }
            }
        }

        /// <summary>
        /// Entering and leaving death each happen once, because the checks compare the argument
        /// with _dead.
        /// </summary>
        private void ScaleCapsuleForDead(bool dead)
        {
            if (dead && !_dead)
            {
                _dead = true;
                _characterController.height = height / 2.1f;
                _characterController.center = center;
                // Adds 15 downward on top of the current vertical speed. Horizontal motion is then
                // cleared, so the hero stops on the spot.
                moveDirection = moveDirection + ((-15) * _transform.up);
                _animator.SetBool(AnimatorParameters.Fall, true);
                moveDirection.z = 0;
                moveDirection.x = 0;
            }
            else
            {
                if (dead == false && _dead)
                {
                    _characterController.height = height;
                    _characterController.center = center;
                    // Vertical speed is cleared so the revived hero does not keep the death fall
                    // speed.
                    moveDirection.y = 0;
                    _dead = false;
                    _deadTime = 0;
                    _animator.SetBool(AnimatorParameters.Fall, false);
                }
            }
        }

        private void UpdateAnimator()
        {
            float targetRunForward = 0;

            // Only the world axis the hero faces is checked. A hero facing x counts as running
            // only with x speed; otherwise, when facing z, only z speed counts.
            if (Math.Abs(_transform.forward.x) > 0)
            {
                if (Math.Abs(moveDirection.x) > 0)
                {
                    targetRunForward = 1;
                }
            }
            else if (Math.Abs(_transform.forward.z) > 0)
            {
                if (Math.Abs(moveDirection.z) > 0)
                {
                    targetRunForward = 1;
                }
            }

            
            // The damping of 0.1 makes the parameter ease toward the target over about a tenth of
            // a second rather than jump to it.
            _animator.SetFloat("Forward", targetRunForward, 0.1f, Time.deltaTime);
            _animator.SetFloat("Turn", _turn, 0.1f, Time.deltaTime);
            _animator.SetBool("Crouch", false);
            _animator.SetBool(AnimatorParameters.Slide, _slide);
            _animator.SetBool(AnimatorParameters.OnGround, _characterController.isGrounded);
            // In the air, away from height 0 and not sliding, Jump is set to 0.05 while the
            // controller has any vertical velocity and to 0 once it has none.
            if (!_characterController.isGrounded && transform.position.y != 0 && !_slide)
            {
                float jump = 0f;
                if (_characterController.velocity.y != 0)
                {
                    jump = 0.05f;
                }
                _animator.SetFloat(AnimatorParameters.Jump, jump);
                _animator.SetFloat("JumpLeg", 0.12f);
            }
            else
            {
               _animator.SetFloat(AnimatorParameters.Jump, 0);
            }

            if (!_characterController.isGrounded)
            {
                _animator.speed = 1f;
            }
        }

        void FixedUpdate()
        {
        }

        /// <summary>
        /// Guards shared by the turn, step and jump methods. Input is ignored outside the Running
        /// state and while dead.
        /// </summary>
        public void TurnRight()
        {
            if (GameManager.instance.State != GameState.Running || _dead)
            {
                return;
            }

            // LookRotation of the current right vector turns the hero 90 degrees clockwise about
            // the world up axis. The horizontal velocity is then rebuilt along the new forward
            // direction, keeping vertical speed.
            _transform.rotation = Quaternion.LookRotation(_transform.right);
            moveDirection.z = 0;
            moveDirection.x = 0;
            moveDirection = moveDirection + (_transform.forward * horizontalSpeed);
        }

        public void TurnLeft()
        {
            if (GameManager.instance.State != GameState.Running || _dead)
            {
                return;
            }

            _transform.rotation = Quaternion.LookRotation(_transform.right * -1);
            moveDirection.z = 0;
            moveDirection.x = 0;
            moveDirection = moveDirection + (_transform.forward * horizontalSpeed);
        }

        public void MoveRight()
        {
            if (GameManager.instance.State != GameState.Running || _dead)
            {
                return;
            }
            // Adds to the current velocity without clearing it. For example, running along +z at
            // 4, one call facing +z gives x 5 and z 4.
            moveDirection = moveDirection + (_transform.right * speedLeftRight);
        }

        public void MoveLeft()
        {
            if (GameManager.instance.State != GameState.Running || _dead)
            {
                return;
            }

            moveDirection = moveDirection + (_transform.right * speedLeftRight * -1);
        }

        public void Jump()
        {
            if (GameManager.instance.State != GameState.Running || _dead)
            {
                return;
            }

            // The take-off height is recorded before the jump starts so jumpLimit is measured from
            // it. The jump sound plays even when ScaleCapsuleForJump refuses the jump.
            posY = _transform.position.y;
            ScaleCapsuleForJump(true);
            SoundManagerController.instance.PlaySound(Sounds.Jump);
        }

        public void Slide()
        {
            if (GameManager.instance.State != GameState.Running || _slide || _dead)
            {
                return;
            }

            ScaleCapsuleForSlide(true);
        }

        public void StartMove()
        {
            if (GameManager.instance.State != GameState.Running)
            {
                return;
            }

            // Only z is cleared, so when facing x the forward speed adds to any existing x speed.
            // After death x and z are already 0, so a revive gives exactly 4.
            moveDirection.z = 0;
            moveDirection = moveDirection + (_transform.forward * horizontalSpeed);
        }

        private void StopAndDance(Vector3 position)
        {
            position.y = _transform.position.y;
            // The hero turns 180 degrees to face back along its path. TransformDirection of a zero
            // vector is zero, so all motion stops.
            _transform.Rotate(_transform.up, 180f);
            moveDirection = _transform.TransformDirection(Vector3.zero);
            _transform.position = position;
            // Setting EndLevel makes the Running guards in the input methods ignore further input.
            GameManager.instance.State = GameState.EndLevel;

            Vector3 effectPosition = new Vector3(_characterController.transform.position.x, _transform.position.y + 0.5f, _characterController.transform.position.z);
            if (FinishEffect != null)
            {
                GameObject effect = Instantiate(FinishEffect, effectPosition, Quaternion.identity);
                effect.transform.rotation = new Quaternion(90, 0, 0, 0);
                effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            }

            _animator.SetBool(AnimatorParameters.Dance, true);
            // Picks the dance from the level number: level 23 gives dance type 3.
            int danceType = GameManager.instance.Score.Level % 10;

            _animator.SetFloat(AnimatorParameters.DanceType, danceType);
            _gameGuiController.ShowSkipButton();
        }

        public void Tap()
        {
            // A tap starts the run only when help is off, the state is not Running and the hero is
            // alive. A dead hero is revived by the second branch instead, after more than 1 s.
            if (!GameManager.instance.Settings.ShowHelp && GameManager.instance.State != GameState.Running && !_dead)
            {
                GameManager.instance.State = GameState.Running;
                StartMove();
            }

            if (_dead && _deadTime > 1)
            {
                _gameGuiController.HideDeadText();
                ScaleCapsuleForDead(false);
                StartMove();
            }
        }

        void OnControllerColliderHit(ControllerColliderHit hit)
        {
            if (hit.gameObject.tag == ItemTags.EnemyGlobal || hit.gameObject.tag == ItemTags.EnemytItem)
            {
                // OnControllerColliderHit can fire on many frames during one contact. The _dead
                // flag makes each death count once.
                if (_dead == false)
                {
                    SoundManagerController.instance.PlaySound(Sounds.Dead);
                    GameManager.instance.Score.DecreaseLive();
                    ScaleCapsuleForDead(true);
                    _gameGuiController.ShowDeadText();
                    BlockController blockController = _currentGround.GetComponent<BlockController>();
                    // Only item enemies show the fail effect and are removed; global enemies stay
                    // in the scene.
                    if (hit.gameObject.tag == ItemTags.EnemytItem)
                    {
                        ShowFailEffect(hit.gameObject.transform.position);
                        Destroy(hit.gameObject);
                    }

                    blockController.DestroyChilds();
                    // The hero is placed 0.1 above the current block's origin and turned to face
                    // the block's direction.
                    _transform.position = new Vector3(_currentGround.transform.position.x, _currentGround.transform.position.y + 0.1f, _currentGround.transform.position.z);
                    Direction direction = blockController.Direction;
                    Vector3 forward = direction.GetForward();
                    _transform.forward = forward;
                }
            }
            else if (hit.gameObject.tag == ItemTags.FinishItem)
            {
                // The parent's position is read before Destroy, so the hero stops at the finish
                // block's origin.
                Vector3 position = hit.gameObject.transform.parent.position;
                SoundManagerController.instance.PlaySound(Sounds.Finish);
                Destroy(hit.gameObject);
                StopAndDance(position);
            }
        }

        int GetRandom(int mod)
        {
            // Range with int arguments excludes the upper bound, so x is 0 to 99. With mod 6,
            // results 0 to 3 each come from 17 values and 4 and 5 from 16.
            int x = UnityEngine.Random.Range(0, 100);
            return x % mod;
        }

        void ShowHitEffect(Vector3 position)
        {
            // Any exception while spawning, such as a bad index, is swallowed and no effect
            // appears.
            try
            {
                int index = GetRandom(6);
                GameObject obj = HitEffects[index];
                if (obj != null)
                {
                    GameObject effect = Instantiate(obj, position, Quaternion.identity);
                    effect.transform.rotation = new Quaternion(90, 0, 0, 0);
                    effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                }
            }
            catch
            {
            }
        }

        void ShowFailEffect(Vector3 position)
        {
            try
            {
                if (FailEffect != null)
                {
                    GameObject effect = Instantiate(FailEffect, position, Quaternion.identity);
                    effect.transform.rotation = new Quaternion(90, 0, 0, 0);
                    effect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                }
            }
            catch
            {
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == ItemTags.Ground)
            {
                // Ground triggers sit under a block object. The parent is stored so the enemy
                // handler can reach its BlockController.
                _currentGround = other.gameObject.transform.parent.gameObject;
            }
            else if(other.gameObject.tag == ItemTags.GoldPointItem)
            {
                SoundManagerController.instance.PlaySound(Sounds.Coins);
                // A gold item adds two points, a silver item one.
                GameManager.instance.Score.IncreasePoints();
                GameManager.instance.Score.IncreasePoints();
                ShowHitEffect(other.gameObject.transform.position);
                Destroy(other.gameObject);
            }
            else if(other.gameObject.tag == ItemTags.SilverPointItem)
            {
                SoundManagerController.instance.PlaySound(Sounds.Coins);
                GameManager.instance.Score.IncreasePoints();
                ShowHitEffect(other.gameObject.transform.position);
                Destroy(other.gameObject);
            }
            else if (other.gameObject.tag == ItemTags.LiveItem)
            {
                SoundManagerController.instance.PlaySound(Sounds.Coins);
                GameManager.instance.Score.IncreaseLive();
                Destroy(other.gameObject);
            }
        }
    }
}
