/*
 * Wraps an int and a bool so their stored field never holds the plain value. Each instance picks a
 * random 32-bit mask from four random bytes when it is built. MyInt stores the value XORed with
 * that mask, and MyBool stores the mask itself for true and the mask plus one for false.
 */
using System;
using UnityEngine;

namespace MySecret
{
	public class MyInt
    {
        private int mSecretor;
        private int mValue;
        public MyInt()
        {
            // Random.Range with int arguments excludes the upper bound, so each byte is 0 to 255.
            mSecretor = BitConverter.ToInt32(new byte[]{(byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256)} , 0);
        }
        public int Value
        {
            get
            {
                // XOR undoes itself, so get returns what set stored; before any set, mValue is 0
                // and get returns the mask.
                return mValue ^ mSecretor;
            }
            set
            {
                mValue = value ^ mSecretor;
            }
        }
    }

    public class MyBool
    {
        private int mSecretor;
        private int mValue;
        public MyBool()
        {
            mSecretor = BitConverter.ToInt32(new byte[]{(byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256),
                                                        (byte)UnityEngine.Random.Range(0 , 256)} , 0);
        }
        public bool Value
        {
            get
            {
                // A fresh MyBool reads false unless the mask happens to be 0, since mValue starts
                // at 0.
                return (mValue == mSecretor);
            }
            set
            {
                mValue = value ? mSecretor : mSecretor + 1;
            }
        }
    }
}
