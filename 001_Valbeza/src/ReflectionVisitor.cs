using System;
using System.Reflection;

namespace Valbeza
{
   /// <summary>
   /// A template base class for messaging and visitor methods that relies on get the type type an object
   /// and calling a function of that Type.
   /// </summary>
   public abstract class ReflectionVisitor : IReflectionVisitor
   {
      private MethodInfo _lastMethod;
      private object _lastVisitable;

      public void Visit( object visitable )
      {
         try
         {
            // ExactBinding with the runtime type means only an overload taking exactly that type
            // is found. An overload for a base type or interface is not used, and an object
            // without an exact overload is ignored.
            MethodInfo method = GetType().GetMethod( "Visit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.ExactBinding, Type.DefaultBinder, new Type[] { visitable.GetType() }, new ParameterModifier[ 0 ] );
            if(method != null)
            {
               // A second visit in a row of the same object through the same method is skipped.
               // This also stops an overload that calls Visit again on its own argument from
               // recursing.
               if(method != _lastMethod || visitable != _lastVisitable)
               {
                  _lastMethod = method;
                  _lastVisitable = visitable;
                  method.Invoke( this, new object[] { visitable } );
               }
            }
         }
         catch(TargetInvocationException exception)
         {
            // Surfaces the exception thrown inside the Visit overload rather than the reflection
            // wrapper.
            if(exception.InnerException != null)
            {
               throw exception.InnerException;
            }
            throw;
         }
      }
   }
}
