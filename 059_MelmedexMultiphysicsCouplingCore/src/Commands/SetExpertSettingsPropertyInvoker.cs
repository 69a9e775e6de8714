namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetExpertSettingsPropertyInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, System.String Property, System.String Value)
      {
         SetExpertSettingsPropertyInvoker invoker = new SetExpertSettingsPropertyInvoker();
         invoker.SetExpertSettings(ExpertSettings);
         invoker.SetProperty(Property);
         invoker.SetValue(Value);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetExpertSettingsPropertyInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, System.String Property, System.String Value)
      {
         SetExpertSettingsPropertyInvoker invoker = new SetExpertSettingsPropertyInvoker();
         invoker.SetExpertSettings(ExpertSettings);
         invoker.SetProperty(Property);
         invoker.SetValue(Value);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetExpertSettingsPropertyInvoker.Name, invoker._args).Wait();
      }

      
      public static SetExpertSettingsPropertyInvoker Create()
      {
         return new SetExpertSettingsPropertyInvoker();
      }

      
      /// <summary>
      /// The expert settings instance to edit.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetExpertSettingsPropertyInvoker SetExpertSettings(Melmedex.Core.DataModel.DataReference ExpertSettings)
      {
         _args["ExpertSettings"] = ExpertSettings;
         return this;
      }

      
      /// <summary>
      /// The property to change.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetExpertSettingsPropertyInvoker SetProperty(System.String Property)
      {
         _args["Property"] = Property;
         return this;
      }

      
      /// <summary>
      /// The new value for the property.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetExpertSettingsPropertyInvoker SetValue(System.String Value)
      {
         _args["Value"] = Value;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetExpertSettingsPropertyInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetExpertSettingsPropertyInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public SetExpertSettingsPropertyInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "SetExpertSettingsProperty";
   }
}
