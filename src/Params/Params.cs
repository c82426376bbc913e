/*
 * Wraps one typed value behind a common base, so callers pass a single argument type and read back
 * an int, bool, string, Vector3, object, Action or Sprite without boxing. Factory overloads pick
 * the wrapper by the argument's static type. Each wrapper overrides only its own getter, and all
 * other getters throw NotImplementedException, so reading the wrong kind fails at run time.
 */
using System;
using UnityEngine;

namespace Params
{
    /// <summary>
    /// 通过封装Param代替函数中要定义的多个参数，这样可以常数函数定义，且在函数中可以通过动态类型判断获得参数，
    /// 也不用拆箱。
    /// </summary>
    public abstract class Params
    {
        /// <summary>
        /// Every getter throws here, and only the matching subclass overrides it.
        /// </summary>
        public virtual int GetInt()
        {
            throw new NotImplementedException();
        }
        public virtual bool GetBool()
        {
            throw new NotImplementedException();
        }
        public virtual string GetString()
        {
            throw new NotImplementedException();
        }
        public virtual Vector3 GetVector3()
        {
            throw new NotImplementedException();
        }
        public virtual System.Object Getobject()
        {
            throw new NotImplementedException();
        }
        public virtual System.Action GetDel()
        {
            throw new NotImplementedException();
        }
        public virtual Sprite GetSprite()
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Overloads are chosen by compile-time type. An int held in an object variable goes to
    /// Param_object, whose GetInt throws.
    /// </summary>
    public static class Factory
    {
        public static Param_int Create(int t)
        {
            return new Param_int(t);
        }
        public static Param_bool Create(bool t)
        {
            return new Param_bool(t);
        }
        public static Param_string Create(string t)
        {
            return new Param_string(t);
        }
        public static Param_Vector3 Create(Vector3 t)
        {
            return new Param_Vector3(t);
        }
        public static Param_object Create(System.Object t)
        {
            return new Param_object(t);
        }
        public static Param_del Create(System.Action t)
        {
            return new Param_del(t);
        }
        public static Param_Sprite Create(Sprite t)
        {
            return new Param_Sprite(t);
        }


    }
    /// <summary>
    /// mVal is public and writable, so the getters return whatever it holds when they are called.
    /// </summary>
    public class AbsParams<T> : Params
    {
        public T mVal = default(T);

        public AbsParams(T i)
        {
            mVal = i;
        }
    }

    public class Param_int : AbsParams<int>
    {
        public Param_int(int t) : base(t)
        {

        }
        /// <summary>
        /// A Param_int made from 5 returns 5 here, while GetBool on it still throws.
        /// </summary>
        public override int GetInt()
        {
            return mVal;
        }
    }
    public class Param_bool : AbsParams<bool>
    {
        public Param_bool(bool t) : base(t)
        {

        }
        public override bool GetBool()
        {
            return mVal;
        }
    }
    public class Param_string : AbsParams<string>
    {
        public Param_string(string t) : base(t)
        {

        }
        public override string GetString()
        {
            return mVal;
        }
    }
    public class Param_Vector3 : AbsParams<Vector3>
    {
        public Param_Vector3(Vector3 t) : base(t)
        {

        }
        public override Vector3 GetVector3()
        {
            return mVal;
        }
    }
    /// <summary>
    /// Getobject returns the reference as stored, and value types passed in arrive boxed.
    /// </summary>
    public class Param_object : AbsParams<System.Object>
    {
        public Param_object(System.Object t) : base(t)
        {

        }
        public override System.Object Getobject()
        {
            return mVal;
        }
    }
    public class Param_del : AbsParams<System.Action>
    {
        public Param_del(System.Action t) : base(t)
        {

        }
        public override System.Action GetDel()
        {
            return mVal;
        }
    }
    /// <summary>
    /// TipPanel reads this through GetSprite, so tips that show a skin image need this wrapper.
    /// </summary>
    public class Param_Sprite : AbsParams<Sprite>
    {
        public Param_Sprite(Sprite t) : base(t)
        {

        }
        public override Sprite GetSprite()
        {
            return mVal;
        }
    }
}
