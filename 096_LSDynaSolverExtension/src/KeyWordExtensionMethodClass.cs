/*
 * Turns a keyword's fields into fixed-width card text. Each writer walks the keyword's field list
 * in order, reads each value (through an IL-emitted property getter in writeDyna2 and writeDyna3,
 * through a stored delegate in writeDyna), swaps null for an empty string and formats it with
 * SetWidth. When SetWidth throws KeyWordFormatException, the writers rethrow it with the keyword
 * attached if it is an IKeyWord. Field widths are summed to decide where an 80-column line ends,
 * and GetOffsets and GetNumberofLignes use the same widths to count lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Melmedex.Math;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Core.Units;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACTLSDYNA.Interfaces;


namespace LSDynaSolverExtension
{
    public static class KeyWordExtensionMethodClass
    {
        /// <summary>
        /// Lets a getter emitted at run time take its target as a plain object and hand back its
        /// result as object.
        /// </summary>
        public delegate object GenericGetter(object target);

        public static string writeDyna2(this IKeyWordSubset keyword)
        {
            string keywordText = "";
            int total_column_size = 0;

            // Each tuple gives a field's type, the name of the property holding its value and its
            // column width; the type is not used here.
            foreach( Tuple<Type, string, int> define in keyword.GetDefinition() )
            {
                // The property is found by name on the keyword's runtime type, so each name in the
                // definition must match a public property of that type.
                PropertyInfo propertyInfo = keyword.GetType().GetProperty(define.Item2);
                GenericGetter getter = CreateGetMethod(propertyInfo);
                object value = getter(keyword);

                // A missing value becomes an empty string, which SetWidth pads into a blank field.
                if (value == null) value = "";

                try
                {
                    keywordText += value.SetWidth(define.Item3);
                }
                catch (KeyWordFormatException)
                {
                    // Rethrown with the keyword attached when there is one, so the error can say
                    // which keyword failed.
                    if (keyword is IKeyWord)
                    {
                        throw new KeyWordFormatException(keyword as IKeyWord, value);
                    }
                    else
                    {
                        throw new KeyWordFormatException(value);
                    }
                }

                total_column_size += define.Item3;
                // A line break is added only when the running width lands exactly on a multiple of
                // 80; with widths of 10, the break follows the eighth field, and a field that
                // crosses column 80 adds no break.
                if ((total_column_size % 80) == 0) keywordText += "\n";

            }

            return keywordText;
        }

    public static string writeDyna3(this IKeyWordSubset keyword)
    {
        
        StringBuilder keywordText = new StringBuilder("");
        // Header line of property names; a leading '$' marks a comment line in the LS-DYNA keyword
        // format.
        StringBuilder nomsCol = new StringBuilder("$");
        string block = "";
        int total_column_size = 0;
	int col_count =1; // Titre en 9 colonnes
        
        foreach (Tuple<Type, string, int> define in keyword.GetDefinition())
        {
	    PropertyInfo propertyInfo = keyword.GetType().GetProperty(define.Item2);
            GenericGetter getter = CreateGetMethod(propertyInfo);
            object value = getter(keyword);
            
            if (value == null) value = "";
	    
            try
            {
                keywordText.Append(value.SetWidth(define.Item3));
    		
		// The first name is one column narrower to leave room for the leading '$', so each name
		// sits above its value: a 10-wide first field gets a 9-character name.
		if (col_count == 1) nomsCol.Append( (define.Item2).SetWidth(define.Item3-1) );
		else nomsCol.Append(define.Item2.SetWidth(define.Item3));
		col_count++;
            }
            catch (KeyWordFormatException)
            {
                if (keyword is IKeyWord)
                {
                    throw new KeyWordFormatException(keyword as IKeyWord, value);
                }
                else
                {
                    throw new KeyWordFormatException(value);
                }
            }

            total_column_size += define.Item3;
            // Text is moved to block when the line reaches a multiple of 80; fields after the
            // last full line are added once the loop ends.
            if ((total_column_size % 80) == 0)
            {
                // Each full 80-column line is emitted as header then values, and both builders and
                // col_count restart for the next line.
                block = block + nomsCol +"\n" + keywordText+"\n";
		col_count =1;
		nomsCol = new StringBuilder("$");
		keywordText= new StringBuilder("");
            }

        }
	
	// col_count above 1 means fields were added since the last full line, so that partial line is
	// flushed; widths summing to exactly 80 leave nothing to flush.
	if (col_count > 1) block = block + nomsCol +"\n" + keywordText+"\n";
	return block;
        
    }
      
      
      
    public static void writeDyna(this IKeyWord keyword, System.IO.StreamWriter stream)
    {
        // Writes the text from the keyword's writeDyna followed by a line terminator.
        stream.WriteLine(keyword.writeDyna());

    }

    public static string writeDyna(this IKeyWordSubset keyword)
    {
   	StringBuilder keywordText = new StringBuilder("");
     	StringBuilder nomsCol = new StringBuilder("$");
     	string block = "";
     	int total_column_size = 0;
   	int col_count =1; // Titre en 9 colonnes
   	
 	// GetDefinition2 yields a value-producing delegate, the field name and the width, so no
 	// reflection is needed; the layout below matches writeDyna3.
 	var property_groups_list = keyword.GetDefinition2();
 	      
 	foreach (Tuple<System.Func<object>, string, int> groups in property_groups_list)  
     	{
      	object value = groups.Item1.Invoke();
      	
      	if (value == null) value = "";
      	
        try
       	{
        	keywordText.Append(value.SetWidth(groups.Item3));
   		
		if (col_count == 1)  
		    nomsCol.Append(groups.Item2.SetWidth(groups.Item3-1));
		else 
		    nomsCol.Append(groups.Item2.SetWidth(groups.Item3));
		col_count++;
       	}
       	catch (KeyWordFormatException)
       	{
        	if (keyword is IKeyWord)
        	{
        	    throw new KeyWordFormatException(keyword as IKeyWord, value);
        	}
        	else
        	{
        	    throw new KeyWordFormatException(value);
        	}
       	}

   	total_column_size += groups.Item3;
   	if ((total_column_size % 80) == 0)
   	{
   		block = block + nomsCol +"\n" + keywordText+"\n";
		col_count =1;
		nomsCol = new StringBuilder("$");
		keywordText= new StringBuilder("");
   	}
   	
   }
	
	if (col_count > 1) block = block + nomsCol +"\n" + keywordText+"\n";
	return block;
    }
    
    public static int GetNumberofLignes(this IKeyWordSubset keyword)
    {
        int total_column_size = 0;
        
        List<int> offsets_list = keyword.GetOffsets();
        foreach (var offset in offsets_list)
        {
   	    total_column_size += offset;
        }
        
        // The division is done in integers before the result is widened, so it truncates: widths
        // summing to 160 give 2, 100 gives 1, and anything under 80 gives 0, which is raised to 1.
        double NbLignes = total_column_size/80;
        int NbLignes2 = Convert.ToInt32(NbLignes);
        if (NbLignes2 == 0) NbLignes2 =1;
        
        return NbLignes2;       
    }
    
    public static List<int> GetOffsets(this IKeyWordSubset keyword)
    {
        List<int> offsets_list = new List<int>();
        var property_groups_list = keyword.GetDefinition();

        foreach (Tuple<Type, string, int> group in property_groups_list)
        {
	    // Only the widths are kept, in definition order.
	    offsets_list.Add(group.Item3);     
        }
      
        return offsets_list;       
    }

    /// <summary>
    /// Builds a delegate that calls the property's public getter on an object argument; it returns
    /// null when there is no public getter or no declaring type.
    /// </summary>
    private static GenericGetter CreateGetMethod(PropertyInfo propertyInfo)
    {
        MethodInfo getMethod = propertyInfo.GetGetMethod();
        if (getMethod == null)
            return null;

        Type[] arguments = new Type[1];
        arguments[0] = typeof(object);

        if (propertyInfo.DeclaringType != null)
        {
            // Making the declaring type the owner of the dynamic method gives the emitted code
            // that type's member access.
            DynamicMethod getter = new DynamicMethod("_Get" + propertyInfo.Name + "_", typeof(object), arguments, propertyInfo.DeclaringType);
            ILGenerator generator = getter.GetILGenerator();

            generator.DeclareLocal(typeof(object));
            generator.Emit(OpCodes.Ldarg_0);
            // The argument is cast to the declaring type before the virtual call, so a target of
            // another type makes the cast throw InvalidCastException.
            generator.Emit(OpCodes.Castclass, propertyInfo.DeclaringType);
            generator.EmitCall(OpCodes.Callvirt, getMethod, null);

            // Value-type results are boxed so every getter returns object.
            if (!propertyInfo.PropertyType.IsClass)
                generator.Emit(OpCodes.Box, propertyInfo.PropertyType);

            generator.Emit(OpCodes.Ret);

            return (GenericGetter)getter.CreateDelegate(typeof(GenericGetter));
        }

        return null;
    }

    }
}
