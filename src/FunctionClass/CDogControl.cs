/*
 * Gates program features on a hardware encryption lock, passing every query to
 * RegisterRelateLib.CRegister. CheckFunction and CheckDog(DateTime) first require the lock to be
 * present, then test a per-feature slot or the expiry date, and on failure write a resource
 * warning into message. The parameterless CheckDog works on TalsaTecSys.CurrentDog rather than
 * this instance. It sets that object's type from CRegister.SoftNum, and when no lock is found it
 * probes again under the other SoftNum value before restoring it.
 */
using System;
using TelveVik.DataSturct;

using TelveVik.FunctionClass;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 加密锁控制类；
    /// </summary>    
    public class DogControl
    {
        public int type;

        #region 属性、方法
        /// <summary>
        /// 获取加密锁的模块id；
        /// </summary>
        public int DogNumber
        {
            // Returns 0 both when no lock is present and when reading the id fails, so a 0 does
            // not tell these cases apart.
            get 
            {
                uint num = 0;
                if (DogExist() && RegisterRelateLib.CRegister.GetDogNumber(ref num))
                    return (int)num;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 获取加密锁是否存在；
        /// </summary>
        public bool DogExist()
        {
            return RegisterRelateLib.CRegister.CheckDog();
        }

        /// <summary>
        /// 检查加密锁是否超时；
        /// </summary>
        public bool DogTimeout()
        {            
            return false;
        }

        /// <summary>
        /// 根据对不同项目的功能控制函数返回当前程序状态；
        /// </summary>  
        public bool CheckFunction(FunctionItem Item,ref string message)
        {
            bool IsUse;

            if (!DogExist())
            {
                message = Properties.Resources.NoDogWarning;
                return false;
            }

            // Each listed feature maps to a slot index from 0 to 3 passed to CRegister.CheckDog,
            // and any other item is denied.
            switch (Item)
            {
                case FunctionItem.ChartMap:    //数字海图使用控制函数；
                    IsUse = RegisterRelateLib.CRegister.CheckDog(0);
                    break;

                case FunctionItem.Survey:
                    IsUse = RegisterRelateLib.CRegister.CheckDog(1);
                    break;

                case FunctionItem.Process:
                    IsUse = RegisterRelateLib.CRegister.CheckDog(2);
                    break;

                case FunctionItem.MProcessDataDriver:
                    IsUse = RegisterRelateLib.CRegister.CheckDog(3);
                    break;

                default:
                    IsUse = false;
                    break;
            }

            // Every denied feature gets the NoChartMapUsePermission text, not only ChartMap, and
            // message is left untouched when the feature is allowed.
            if (!IsUse)
                message = Properties.Resources.NoChartMapUsePermission;

            return IsUse;

        }

        /// <summary>
        /// 根据时间日期判断加密锁时间是否超过限定时间,并判断NoLimit位，如果是NoLimit 为真，指示不限时
        /// </summary>
        public bool CheckDog(DateTime time,ref string  message)
        {
            // Presence is tested first, so the date check never runs without a lock.
            if (!DogExist())
            {
                message = Properties.Resources.NoDogWarning;
                return false;
            }
            else if ((!RegisterRelateLib.CRegister.IsNoLimit())&&(!RegisterRelateLib.CRegister.CheckDog(time)))
            {
                // Reached only when the lock lacks the NoLimit flag and the date check fails, and
                // with NoLimit set, time is never checked.
                message = Properties.Resources.DateOverload;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查加密锁是否有效的函数；
        /// </summary>
        /// true 合法
        /// false 非法
        public bool CheckDog()
        {
            //1为网络版 在注册信息中，用1表示网络信息。
            if (RegisterRelateLib.CRegister.SoftNum == 1)
            {
                // SoftNum 1 sets type 0 and SoftNum 2 sets type 1, while any other value leaves
                // type as it was, which is -1 if it was never assigned.
                TalsaTecSys.CurrentDog.type = 0;
            }
            //2为单机版 在注册信息中，用2表示单机信息；
            else if (RegisterRelateLib.CRegister.SoftNum == 2)
            {
                TalsaTecSys.CurrentDog.type = 1;
            }

            //硬件加密锁有效；
            if (TalsaTecSys.CurrentDog.DogExist())
            {
                // Because DogTimeout returns false, any lock found here gives true.
                return !TalsaTecSys.CurrentDog.DogTimeout();
            }

            // Temporarily switches SoftNum to 2 and probes again. For example, if a lock appears
            // under 2, type becomes 1 and the result is true, and SoftNum goes back to 1 on both
            // paths.
            if (RegisterRelateLib.CRegister.SoftNum == 1)
            {
                RegisterRelateLib.CRegister.SoftNum = 2;
                if (TalsaTecSys.CurrentDog.DogExist())
                {
                    RegisterRelateLib.CRegister.SoftNum = 1;
                    TalsaTecSys.CurrentDog.type = 1;
                    return true;
                }
                RegisterRelateLib.CRegister.SoftNum = 1;
                return false;
            }

            // Mirrors the branch above: it probes under SoftNum 1, sets type 0 on success and
            // restores SoftNum to 2.
            if (RegisterRelateLib.CRegister.SoftNum == 2)
            {
                RegisterRelateLib.CRegister.SoftNum = 1;
                if (TalsaTecSys.CurrentDog.DogExist())
                {
                    RegisterRelateLib.CRegister.SoftNum = 2;
                    TalsaTecSys.CurrentDog.type = 0;
                    return true;
                }
                RegisterRelateLib.CRegister.SoftNum = 2;
                return false;
            }

            // Reached only when SoftNum is neither 1 nor 2 and no lock was found.
            return false;
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 加密锁控制函数构造函数；
        /// </summary>
        public DogControl()
        {
            // The value -1 marks that no edition has been assigned yet.
            type =-1;
        }
        #endregion

    }
}
