/*
 * Drives a Rigidbody runner character. Every physics step it sets the Animator's Run flag and
 * reports _isGrounded as OnGround. Swipe and tap handlers, named like the messages SwipeHandler2
 * sends, push the body sideways, up or down, or toggle a forward run. Collisions with point or
 * enemy tagged objects change the score held by GameManager and destroy the object. Helpers for
 * the ground raycast, jumping, extra airborne gravity and halving the capsule for crouching share
 * _isGrounded, _groundCheckDistance and the cached capsule size.
 */
using Assets.Scripts.Common;
using System.Linq;
using UnityEngine;

namespace UnityGameApp
{
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(Animator))]
    public class HeroController : MonoBehaviour
    {
        /// <summary>
        /// Names of Animator parameters, looked up by string, so each must match a parameter
        /// defined on the Animator controller.
        /// </summary>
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
            public const string Dead = "Dead";
            public const string Win = "Win";
            public const string Dance = "Dance";
            public const string UpStairs = "UpStairs";
            public const string DownStairs = "DownStairs";
            public const string OnGround = "OnGround";
        }

        private Animator _animator;
        private CharacterController _characterController;
        private Rigidbody _rigidbody;
        private bool _isGrounded = true;
        float _capsuleHeight;
        Vector3 _capsuleCenter;

        private bool _run;
        private bool _jump;
        private bool _slide;
        private float _gravityMultiplier = 2;
        private float _origGroundCheckDistance;
        const float k_Half = 0.5f;
        float _groundCheckDistance = 0.1f;
        float _jumpPower = 12f;
        Vector3 _groundNormal;

        private CapsuleCollider _capsule;

        // Use this for initialization
        void Start()
        {
            _animator = GetComponent<Animator>();
            _rigidbody = GetComponent<Rigidbody>();
            // Freezing rotation keeps forces and collisions from tipping the body over.
            _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            // Kept so HandleAirborneMovement can restore the configured ray length once the body
            // starts falling.
            _origGroundCheckDistance = _groundCheckDistance;
            // A CapsuleCollider is not required by the attributes, but Start needs one. Its
            // standing height and center are cached so ScaleCapsuleForCrouching can restore them.
            _capsule = GetComponent<CapsuleCollider>();

            _capsuleHeight = _capsule.height;
            _capsuleCenter = _capsule.center;
        }

        private void Update()
        {

        }

        void Move(Vector3 direction)
        {

        }

        void FixedUpdate()
        {
            // Animator parameters are refreshed at the physics rate, not once per rendered frame.
            UpdateAnimator();
        }

        private void UpdateAnimator()
        {
            _animator.SetBool(AnimatorParameters.Run, true);
            _animator.SetBool(AnimatorParameters.OnGround, _isGrounded);
        }

        void HandleAirborneMovement()
        {
            // apply extra gravity from multiplier:
            Vector3 extraGravityForce = (Physics.gravity * _gravityMultiplier) - Physics.gravity;
            // Adds (multiplier − 1) × gravity. With multiplier 2 that is one extra gravity,
            // applied as a force, so its effect on speed shrinks as the body's mass grows.
            _rigidbody.AddForce(extraGravityForce);

            // While the body still moves up, the ray shrinks to 0.01, so ground just under the
            // feet is not reported before the fall begins.
            _groundCheckDistance = _rigidbody.velocity.y < 0 ? _origGroundCheckDistance : 0.01f;
        }

        void HandleGroundedMovement(bool slide, bool jump)
        {
            // A jump happens only when not sliding and only while layer 0 of the Animator is in
            // the state named Run.
            if (jump && !slide)
            {
                // jump!
                if (this._animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                {
                    // Horizontal velocity is kept and vertical velocity is replaced by the jump
                    // power of 12.
                    _rigidbody.velocity = new Vector3(_rigidbody.velocity.x, _jumpPower, _rigidbody.velocity.z);
                    _isGrounded = false;
                    // Root motion is turned off so the animation does not move the body against
                    // the physics-driven jump.
                    _animator.applyRootMotion = false;
                    _groundCheckDistance = 0.1f;
                }
            }
        }

        void CheckGroundStatus()
        {
            RaycastHit hitInfo;

            // The ray starts 0.1 above the pivot. With the default length of 0.1 it ends at the
            // pivot's height, so only a surface within 0.1 above the feet counts as ground.
            if (Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, _groundCheckDistance))
            {
                _groundNormal = hitInfo.normal;
                _isGrounded = true;
            }
            else
            {
                _isGrounded = false;
                _groundNormal = Vector3.up;
            }
        }

        /// <summary>
        /// When grounded and sliding, halves the capsule once. Otherwise it casts a sphere of half
        /// the capsule radius upward over the standing height and restores the standing size only
        /// if nothing is overhead.
        /// </summary>
        private void ScaleCapsuleForCrouching(bool slide)
        {
            if (_isGrounded && slide)
            {
                // Guard against halving again: a height of 2 becomes 1 on the first call and would
                // become 0.5 on a second.
                if (_slide)
                {
                    return;
                }
                _capsule.height = _capsule.height / 2f;
                _capsule.center = _capsule.center / 2f;
                _slide = true;
            }
            else
            {
                Ray crouchRay = new Ray(_rigidbody.position + Vector3.up * _capsule.radius * k_Half, Vector3.up);
                float crouchRayLength = _capsuleHeight - _capsule.radius * k_Half;

                // Something overhead: return and leave the capsule at its reduced size.
                if (Physics.SphereCast(crouchRay, _capsule.radius * k_Half, crouchRayLength))
                {
                    slide = true;
                    return;
                }
                _capsule.height = _capsuleHeight;
                _capsule.center = _capsuleCenter;

                _slide = false;
            }
        }

        void OnSwipeRight()
        {
            // ForceMode.Force applied once is a small push. With a 0.02 s physics step and mass 1
            // it changes speed by 0.01.
            _rigidbody.AddForce(Vector3.right * k_Half, ForceMode.Force);
        }

        void OnSwipeLeft()
        {
            _rigidbody.AddForce(Vector3.left * k_Half, ForceMode.Force);
        }

        void OnSwipeUp()
        {
            // An impulse changes velocity at once, by 6 divided by the mass.
            _rigidbody.AddForce(Vector3.up * 6f, ForceMode.Impulse);
        }

        void OnSwipeDown()
        {
            _rigidbody.AddForce(Vector3.down * 10f, ForceMode.Impulse);
        }

        void OnTap()
        {
            // Any forward z speed stops the body on all axes. Otherwise the whole velocity is
            // replaced by 4 along world z, dropping any x and y speed.
            if (_rigidbody.velocity.z > 0)
            {
                _rigidbody.velocity = Vector3.zero;
            }
            else
            {
                float speed = 4;

                _rigidbody.velocity = Vector3.forward * speed;
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            // The two tag checks run independently. GameManager.instance must exist when a
            // collision happens.
            if (collision.gameObject.tag == "PointItem")
            {
                GameManager.instance.Score.IncreasePoints();
                Destroy(collision.gameObject);
            }
            if (collision.gameObject.tag == "EnemyItem")
            {
                GameManager.instance.Score.DecreaseLive();
                Destroy(collision.gameObject);
            }
        }
    }
}
