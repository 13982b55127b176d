/*
 * Feeds an IResInput by hand, one touch state and position per Step, into an IResTouchButton sized
 * 100 by 40. The tests check on which step isTouchUp answers true. The same input and button carry
 * their state from one Step to the next, so each test is a sequence of frames.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests.IRes
{
    /// <summary>
    /// A button fires once, on a release inside after a press inside; sliding off cancels it.
    /// </summary>
    public class IResTouchButtonTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh input and
        /// an unpressed button.
        /// </summary>
        private readonly IResInput m_input = new IResInput();
        private readonly IResTouchButton m_button = new IResTouchButton();

        public IResTouchButtonTests()
        {
            // Pos is the centre by default: the area is x 150..250, y 80..120.
            m_button.Pos = new Vector3(200f, 100f, 0f);
            m_button.Width = 100f;
            m_button.Height = 40f;
        }

        private bool Step(IResInput.InputTouchState state, float x, float y)
        {
            m_input.m_state = state;
            m_input.m_touchPos = new Vector2(x, y);
            return m_button.isTouchUp(m_input);
        }

        [Fact]
        public void PressAndReleaseInsideFiresOnTheReleaseOnly()
        {
            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_TOUCH, 200f, 100f));
            // (240,110) is still inside x 150..250 and y 80..120, so the press is kept.
            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_MOVE, 240f, 110f));
            Assert.True(Step(IResInput.InputTouchState.INPUT_STATE_UP, 240f, 110f));
            // The frame after the release answers false, so the button fires only once.
            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_NO_TOUCH, 0f, 0f));
        }

        [Theory]
        [InlineData(400f, 100f)]
        [InlineData(200f, 200f)]
        public void DraggingOffCancelsEvenWhenReleasedBackInside(float offX, float offY)
        {
            Step(IResInput.InputTouchState.INPUT_STATE_TOUCH, 200f, 100f);
            // (400,100) leaves the area to the right and (200,200) leaves it below. Returning
            // inside before the release does not restore the press.
            Step(IResInput.InputTouchState.INPUT_STATE_MOVE, offX, offY);
            Step(IResInput.InputTouchState.INPUT_STATE_MOVE, 200f, 100f);

            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_UP, 200f, 100f));
        }

        [Fact]
        public void PressOutsideOrInactiveButtonNeverFires()
        {
            // x = 100 is left of 150, so the press misses, and a release inside does not fire on
            // its own.
            Step(IResInput.InputTouchState.INPUT_STATE_TOUCH, 100f, 100f);
            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_UP, 200f, 100f));

            // With m_active false, even a full press and release at the centre does not fire.
            m_button.m_active = false;
            Step(IResInput.InputTouchState.INPUT_STATE_TOUCH, 200f, 100f);
            Assert.False(Step(IResInput.InputTouchState.INPUT_STATE_UP, 200f, 100f));
        }

        [Fact]
        public void SpriteAnimeButtonsArePlacedByTheirTopLeftCorner()
        {
            // After setSpriteAnime, Pos (200,100) becomes the top-left corner, so the area is x
            // 200..300 and y 100..140. (290,130) is inside, while (190,100) falls just left of it.
            m_button.setSpriteAnime(null, 0f, 0f, false, false);

            Assert.True(m_button.isTouch(new Vector2(290f, 130f)));
            Assert.False(m_button.isTouch(new Vector2(190f, 100f)));
        }
    }
}
