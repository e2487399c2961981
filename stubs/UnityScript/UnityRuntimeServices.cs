// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices) that the decompiled UnityScript scripts call; written from their calls.
using System;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>A boxed value-type copy that must be written back into its owner.</summary>
        public abstract class ValueTypeChange
        {
            public abstract void Propagate();
        }

        /// <summary>Writes Value back into Target's member Member (field or property).</summary>
        public class MemberValueTypeChange : ValueTypeChange
        {
            public readonly object Target;
            public readonly string Member;
            public readonly object Value;

            public MemberValueTypeChange(object target, string member, object value)
            {
                Target = target; Member = member; Value = value;
            }

            public override void Propagate()
            {
                RuntimeServices.SetProperty(Target, Member, Value);
            }
        }

        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            if (changes == null) return;
            foreach (ValueTypeChange change in changes)
                if (change != null) change.Propagate();
        }

        public static object GetProperty(object target, string name)
        {
            return RuntimeServices.GetMemberValue(target, name);
        }

        /// <summary>
        /// Late-bound call: picks the overload named <paramref name="name"/> (public or not, walking base
        /// classes; static when target is a Type) whose parameters the arguments convert to most cheaply.
        /// </summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            if (target == null) throw new NullReferenceException("Late-bound call to '" + name + "' on a null target.");
            if (args == null) args = new object[0];
            Type type = target as Type;
            BindingFlags flags = type != null ? RuntimeServices.AnyStatic : RuntimeServices.AnyInstance;
            object instance = type != null ? null : target;

            MethodInfo best = null; int bestCost = int.MaxValue;
            for (Type t = type ?? target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(flags))
                {
                    if (mi.Name != name || mi.ContainsGenericParameters) continue;
                    int cost = ArgumentCost(mi.GetParameters(), args);
                    if (cost < 0 || cost >= bestCost) continue; // derived-class overloads win ties
                    best = mi; bestCost = cost;
                }
            }
            if (best == null)
                throw new MissingMethodException((type ?? target.GetType()).FullName, name);

            ParameterInfo[] ps = best.GetParameters();
            object[] callArgs = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                callArgs[i] = i < args.Length ? RuntimeServices.Coerce(args[i], pt) : ps[i].DefaultValue;
            }
            try
            {
                return best.Invoke(instance, callArgs);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static int ArgumentCost(ParameterInfo[] ps, object[] args)
        {
            if (args.Length > ps.Length) return -1;
            int total = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                if (i >= args.Length)
                {
                    if (!ps[i].IsOptional) return -1;
                    total += 1;
                    continue;
                }
                int c = RuntimeServices.ConversionCost(args[i], ps[i].ParameterType);
                if (c < 0) return -1;
                total += c;
            }
            return total;
        }
    }
}
