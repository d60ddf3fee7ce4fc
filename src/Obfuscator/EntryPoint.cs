/*
 * Fills the static delegate fields of a type by resolving metadata tokens against the assembly's
 * manifest module. The static constructor caches that module before BindDelegates can be used.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SingleSurvey.Runtime
{
    /// <summary>
    /// 根据元数据标记为类型中的委托字段绑定目标方法
    /// </summary>
    internal class DelegateBinder
    {
        internal static Module manifestModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typemdt)
        {
            // The high byte 0x02 marks the TypeDef table, so typemdt is a row number: 5 resolves
            // token 0x02000005.
            Type delegateType = manifestModule.ResolveType(0x02000000 + typemdt);

            FieldInfo[] fields = delegateType.GetFields();
            foreach (FieldInfo field in fields)
            {
                // The field's own token plus 0x06000000 is resolved as a method; for example,
                // field token 0x04000003 becomes 0x0A000003.
                MethodInfo method = (MethodInfo)manifestModule.ResolveMethod(field.MetadataToken + 0x06000000);
                // A null target means static fields. CreateDelegate throws if the method's
                // signature does not fit delegateType.
                field.SetValue(null, Delegate.CreateDelegate(delegateType, method));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelegateBinder()
        {
            InitializeRuntime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DelegateBinder()
        {
            InitializeRuntime();
            // Every token in BindDelegates resolves against this module.
            manifestModule = Type.GetTypeFromHandle(sHi4KdfLxak2kRiLpf.wOCwyUysJe3RAb0upX.Fl6D6Ltxg0iB5(0x020000BD)).Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            Obfuscator.ObfuscatorRuntime.Initialize();
        }

        internal delegate void ObjectCallback(object o);
    }
}
