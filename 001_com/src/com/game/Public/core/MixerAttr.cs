/*
 * Stores integer game values alongside two checksums derived from them, so a value changed in
 * memory without going through the setter is detected. Each setter stores the value and calls
 * EncodeValue to compute the checksums from it and two per-run random numbers. Each getter calls
 * CheckValue, which recomputes them through DecodeValue; on a mismatch it shows a message,
 * schedules the application to quit two seconds later and returns 0 meanwhile. A stored value of
 * zero always passes the check.
 */
using UnityEngine;
using System;
using com.game.Public.Message;
using XLua;

namespace com.game.Public.core
{
    public class BaseAttrMixer
    {
        /// <summary>
        /// Chosen once per run and shared by every mixer, so checksums for the same value differ
        /// between runs.
        /// </summary>
        public static uint RandomNumber1 = (uint)UnityEngine.Random.Range(1, 100000);
        public static uint RandomNumber2 = (uint)UnityEngine.Random.Range(101, 999);

        /// <summary>
        /// Runs the subclass check and calls HandleCheat on failure; the base DecodeValue returns
        /// false, so a subclass that does not override it fails every read.
        /// </summary>
        protected bool CheckValue()
        {
            var result = DecodeValue();
            if (!result)
            {
                HandleCheat();
            }
            return result;
        }

        protected virtual bool DecodeValue()
        {
            return false;
        }

        protected virtual void EncodeValue()
        {

        }

        private void HandleCheat()
        {
            MessageManager.Show(LanguageManager.GetWord("BaseRoleVo_100"), MessageManager.ShowType.NORMAL);
            // The quit runs two seconds after the message is shown, through vp_Timer.
            vp_Timer.In(2, () =>
                {
                    Application.Quit();
                });


        }

    }

    public class IntMixer : BaseAttrMixer
    {
        protected Int32 encodeValue1;
        protected Int32 encodeValue2;
        private Int32 _value;

        public IntMixer()
        {
            // Random starting checksums that match nothing until Value is first set; reads still
            // pass meanwhile because _value starts at 0.
            encodeValue1 = UnityEngine.Random.Range(1, 10000);
            encodeValue2 = UnityEngine.Random.Range(101, 999);
        }

        protected override bool DecodeValue()
        {
            // With RandomNumber1 = 5, RandomNumber2 = 200 and _value = 3: code1 = (203 << 4) + 5 =
            // 3253 and code2 = (8 << 2) + 200 = 232.
            var code1 = ((Int32)(_value + BaseAttrMixer.RandomNumber2) << 4) + (Int32)BaseAttrMixer.RandomNumber1;
            var code2 = ((Int32)(_value + BaseAttrMixer.RandomNumber1) << 2) + (Int32)BaseAttrMixer.RandomNumber2;

            // Arithmetic here and in EncodeValue uses the same formula and wraps the same way on
            // overflow, so large values still compare equal.
            return (encodeValue1 == code1 && encodeValue2 == code2) || _value == 0;
        }

        protected override void EncodeValue()
        {
            encodeValue1 = ((Int32)(_value + BaseAttrMixer.RandomNumber2) << 4) + (Int32)BaseAttrMixer.RandomNumber1;
            encodeValue2 = ((Int32)(_value + BaseAttrMixer.RandomNumber1) << 2) + (Int32)BaseAttrMixer.RandomNumber2;

        }

        public Int32 Value
        {
            get
            {
                if (CheckValue())
                {
                    return _value;
                }
                return 0;
            }
            set
            {
                // _value must be set before EncodeValue reads it; the other order would store
                // checksums for the old value and fail the next read.
                _value = value;
                EncodeValue();
            }

        }
    }

    public class UintMixer : BaseAttrMixer
    {
        protected UInt32 encodeValue1;
        protected UInt32 encodeValue2;
        private UInt32 _value;

        public UintMixer(UInt32 val = 0)
        {

            encodeValue1 = (UInt32)UnityEngine.Random.Range(1, 10000);
            encodeValue2 = (UInt32)UnityEngine.Random.Range(101, 999);
            // Goes through the setter so the checksums match the initial value, overwriting the
            // random ones set just above.
            Value = val;
        }

        protected override bool DecodeValue()
        {
            // Same formula as IntMixer in unsigned 32-bit arithmetic, wrapping identically in
            // encode and decode.
            UInt32 code1 = ((_value + BaseAttrMixer.RandomNumber2) << 4) + BaseAttrMixer.RandomNumber1;
            UInt32 code2 = ((_value + BaseAttrMixer.RandomNumber1) << 2) + BaseAttrMixer.RandomNumber2;

            return (encodeValue1 == code1 && encodeValue2 == code2) || _value == 0;
        }

        protected override void EncodeValue()
        {
            encodeValue1 = ((_value + BaseAttrMixer.RandomNumber2) << 4) + BaseAttrMixer.RandomNumber1;
            encodeValue2 = ((_value + BaseAttrMixer.RandomNumber1) << 2) + BaseAttrMixer.RandomNumber2;
        }

        public UInt32 Value
        {
            get
            {
                if (CheckValue())
                {
                    return _value;
                }
                return 0;
            }
            set
            {

                _value = value;
                EncodeValue();
            }
        }
    }

    public class UlongMixer : BaseAttrMixer
    {
        protected UInt64 encodeValue1;
        protected UInt64 encodeValue2;
        private UInt64 _value;

        public UlongMixer(UInt64 val = 0L)
        {
            encodeValue1 = (UInt64)UnityEngine.Random.Range(1, 10000);
            encodeValue2 = (UInt64)UnityEngine.Random.Range(101, 999);
            // Uses the setter so the 64-bit checksums match the initial value.
            Value = val;
        }

        protected override bool DecodeValue()
        {
            // The random numbers are widened to UInt64 before adding and shifting, so the
            // checksums use 64-bit arithmetic.
            UInt64 code1 = (((_value) + (UInt64)BaseAttrMixer.RandomNumber2) << 4) + (UInt64)BaseAttrMixer.RandomNumber1;
            UInt64 code2 = ((_value + (UInt64)BaseAttrMixer.RandomNumber1) << 2) + (UInt64)BaseAttrMixer.RandomNumber2;

            return (encodeValue1 == code1 && encodeValue2 == code2) || _value == 0;
        }

        protected override void EncodeValue()
        {
            encodeValue1 = ((_value + (UInt64)BaseAttrMixer.RandomNumber2) << 4) + (UInt64)BaseAttrMixer.RandomNumber1;
            encodeValue2 = ((_value + (UInt64)BaseAttrMixer.RandomNumber1) << 2) + (UInt64)BaseAttrMixer.RandomNumber2;
        }

        public UInt64 Value
        {
            get
            {
                if (CheckValue())
                {
                    return _value;
                }
                return 0L;
            }
            set
            {
                _value = value;
                EncodeValue();
            }
        }
    } 
}
