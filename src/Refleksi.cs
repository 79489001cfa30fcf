/*
 * Reads and writes an object's fields by name through reflection. For each field it picks a
 * behavior by matching the declared type's full name as a string. KeyID and YNull fields are
 * handled through their ID and Nilai members on the instance already stored. Strings, nullable
 * numbers and dates, and bitmaps go straight through FieldInfo. DevExpress editor fields are
 * resolved to the control of the same name under the parent Control and handled through EditValue,
 * Image or Checked, using the property helpers below. The read and write switches accept the same
 * type names and throw ApplicationException for any other type, and the event helpers attach a
 * plain Action to an event by its name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Linq.Expressions;
using System.Data;

namespace Garnelia.Common
{
    public static class Refleksi
    {
        private const BindingFlags BINDING_FLAGS_PUBLIC =  BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase;

        #region SetNilaiFieldPrivateDenganRefleksi
        /// <summary>
        /// Passes null as the target to GetValue, so this returns the value of a static field.
        /// Non-public fields are found too. If no field has that name, fieldInfo is null and the
        /// GetValue call throws NullReferenceException.
        /// </summary>
        public static object GetStaticFieldInClass(Type typeofClass, string namaField)
        {
            FieldInfo fieldInfo = typeofClass.GetField(namaField, BindingFlags.Static | BindingFlags.Instance |  BindingFlags.Public | BindingFlags.NonPublic);            
            object returnObject = fieldInfo.GetValue(null);
            return returnObject;
        }

        /// <summary>
        /// Collects the values of the type's static fields, public and non-public. Because the
        /// result is a HashSet, fields that hold equal values collapse into one entry, and several
        /// null fields give a single null entry. The set keeps no field order.
        /// </summary>
        public static HashSet<object> GetAllStaticFieldInClass(Type typeofClass)
        {
            FieldInfo[] fieldInfo = typeofClass.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            HashSet<object> returnObject = new HashSet<object>();
            foreach (FieldInfo field in fieldInfo)
            {
                returnObject.Add(field.GetValue(null));
            }
            return returnObject;
        }

        /// <summary>
        /// Returns the field's value with empty values mapped to null. For example, a KeyID with ID
        /// 0 gives null and one with ID 42 gives 42, and a YNull holding "" gives null. If the
        /// field is missing, importantFieldInfo decides the result: true throws, false returns
        /// null.
        /// </summary>
        public static object GetValueFieldInfo(object parentField, string namaField, bool importantFieldInfo)
        {
            object objectReturn = null;

            FieldInfo fieldInfo = parentField.GetType().GetField(namaField, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                if (importantFieldInfo)
                {
                    throw new ApplicationException("LOGIC ERROR: Field name " + namaField + " cannot be found! target field info has to be found, recheck software design.");
                }
            }
            else
            {
                object getValue = null;
                // The match is on FieldType.ToString(), which prints an int? field as
                // "System.Nullable`1[System.Int32]". A plain int field, or a control type derived
                // from a listed one, falls through to default and throws.
                switch (fieldInfo.FieldType.ToString())
                {
                    case "Garnelia.Common.KeyID":
                        KeyID returnValueKeyID = (KeyID)fieldInfo.GetValue(parentField);
                        // A zero ID counts as having no key, the same as a null ID.
                        if (returnValueKeyID.ID == null || returnValueKeyID.ID == 0)
                        {
                            objectReturn = null;
                        }
                        else
                        {
                            objectReturn = returnValueKeyID.ID;
                        }
                        break;
                    case "Garnelia.Common.YNull":
                        YNull returnValueYNull = (YNull)fieldInfo.GetValue(parentField);
                        if (string.IsNullOrEmpty(returnValueYNull.Nilai))
                        {
                            objectReturn = null;
                        }
                        else
                        {
                            objectReturn = returnValueYNull.Nilai;
                        }
                        break;
                    case "System.String":
                    case "System.Nullable`1[System.Int32]":
                    case "System.Nullable`1[System.Int64]":
                    case "System.Nullable`1[System.Decimal]":
                    case "System.Nullable`1[System.DateTime]":
                    case "System.Drawing.Bitmap":
                        // These types are returned exactly as stored, so a null field yields null.
                        objectReturn = fieldInfo.GetValue(parentField);
                        break;
                    
                    #region UI
                    case "DevExpress.XtraEditors.TextEdit":
                        // For editor fields, parentField must be a Control. The control whose name
                        // equals the field name is searched recursively among its children. Single
                        // throws if no control or more than one control matches. The value is read
                        // from the live control's property, not from the field itself.
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("EditValue");
                        // Convert.ToString(null) gives "", so both null and an empty text come
                        // back as null. A string of spaces is returned unchanged.
                        if (string.IsNullOrEmpty(Convert.ToString(getValue)))
                        {
                            objectReturn = null;
                        }
                        else
                        {
                            objectReturn = getValue;
                        }
                        break;
                    case "DevExpress.XtraEditors.ComboBoxEdit":
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("EditValue");
                        if (string.IsNullOrEmpty(Convert.ToString(getValue)))
                        {
                            objectReturn = null;
                        }
                        else
                        {
                            objectReturn = getValue;
                        }
                        break;
                    case "DevExpress.XtraEditors.MemoEdit":                        
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("EditValue");
                        if (string.IsNullOrEmpty(Convert.ToString(getValue)))
                        {
                            objectReturn = null;
                        }
                        else
                        {
                            objectReturn = getValue;
                        }
                        break;                                                
                    // DateEdit, PictureEdit and CheckEdit return the property value with no
                    // emptiness check. A CheckEdit therefore always yields a boxed bool.
                    case "DevExpress.XtraEditors.DateEdit":
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("EditValue");
                        objectReturn = getValue;
                        break;
                    case "DevExpress.XtraEditors.PictureEdit":
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("Image");
                        objectReturn = getValue;
                        break;
                    case "DevExpress.XtraEditors.CheckEdit":
                        getValue = ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertyGetValue("Checked");
                        objectReturn = getValue;
                        break;
                    // A button holds no value, as the write side sets nothing on it.
                    case "DevExpress.XtraEditors.SimpleButton":
                        objectReturn = null;
                        break;
                    #endregion

                    default:
                        throw new ApplicationException("LOGIC ERROR: Type not found! All type has to be found.");
                }
            }
            return objectReturn;
        }

        /// <summary>
        /// Uses the same binding flags as the by-name lookups in this class. Any FieldInfo
        /// collected here is therefore one that GetValueFieldInfo and
        /// SetValueFieldInfoBasedOnTargetType can resolve by its name.
        /// </summary>
        public static HashSet<FieldInfo> CollectAllFieldInfo(object parent)
        {
            HashSet<FieldInfo> hashReturn = new HashSet<FieldInfo>();
            foreach(var field in parent.GetType().GetFields(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                hashReturn.Add(field);
            }
            return hashReturn;
        }

        /// <summary>
        /// Collects names only, with the same flags as above. Testing whether a name is in this set
        /// shows whether the by-name readers and writers will find the field, or whether
        /// GetValueFieldInfo would throw when importantFieldInfo is true.
        /// </summary>
        public static HashSet<string> CollectAllFieldInfoName(object parent)
        {
            HashSet<string> hashReturn = new HashSet<string>();
            foreach (var field in parent.GetType().GetFields(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                hashReturn.Add(field.Name);
            }
            return hashReturn;
        }

        #region RefleksiProperty
        /// <summary>
        /// The default flags include static and non-public properties. If no property matches,
        /// GetProperty returns null and GetValue then throws NullReferenceException. The editor
        /// cases above call this as an extension method on the control they found.
        /// </summary>
        public static object RefleksiPropertyGetValue(this object objectOwner, string namaProperty, BindingFlags bindingFlags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        {
            PropertyInfo info = objectOwner.GetType().GetProperty(namaProperty, bindingFlags);
            object returnObject = info.GetValue(objectOwner, null);
            return returnObject;
        }

        /// <summary>
        /// Writes the value with the same lookup rules as RefleksiPropertyGetValue. The value is
        /// not converted, so it must already suit the property's type.
        /// </summary>
        public static void RefleksiPropertySetValue(this object objectOwner, string namaProperty, object nilaiProperty, BindingFlags bindingFlags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        {
            PropertyInfo info = objectOwner.GetType().GetProperty(namaProperty, bindingFlags);
            info.SetValue(objectOwner, nilaiProperty, null);
        }
        #endregion
        

        /// <summary>
        /// Resolves the field by name and hands it to the FieldInfo overload. A missing name passes
        /// a null FieldInfo, which throws NullReferenceException at the overload's first use of it.
        /// </summary>
        public static void SetValueFieldInfoBasedOnTargetType(object parentField, string namaFieldInfo, object nilaiField)
        {
            FieldInfo fieldInfo = parentField.GetType().GetField(namaFieldInfo, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            SetValueFieldInfoBasedOnTargetType(parentField, fieldInfo, nilaiField);
        }

        /// <summary>
        /// Write counterpart of GetValueFieldInfo. The readonly check runs before anything else. A
        /// readonly KeyID, YNull or editor field is therefore also skipped, even though those cases
        /// would not reassign the field itself.
        /// </summary>
        public static void SetValueFieldInfoBasedOnTargetType(object parentField, FieldInfo fieldInfo, object nilaiField)
        {
            if (fieldInfo.IsInitOnly)
            {
                //Field read only, tidak bisa di set value seenaknya udel.
                return;
            }

            // A DBNull read from a DataRow is turned into null, so database nulls take the
            // clearing branch below.
            if (nilaiField == DBNull.Value)
                nilaiField = null;

            if (nilaiField != null)
            {
                switch (fieldInfo.FieldType.ToString())
                {
                    case "Garnelia.Common.KeyID":
                        // KeyID and YNull are updated in place on the instance the field already
                        // holds, and the field itself is never reassigned. Any other reference to
                        // that instance sees the change, and a null instance makes the next line
                        // throw. Convert.ToInt64 rounds halves to even, so a decimal 2.5 becomes 2
                        // and 3.5 becomes 4.
                        KeyID returnValueKeyID = (KeyID)fieldInfo.GetValue(parentField);
                        returnValueKeyID.ID = Convert.ToInt64(nilaiField);
                        break;
                    case "Garnelia.Common.YNull":
                        YNull returnValueYNull = (YNull)fieldInfo.GetValue(parentField);
                        // This is a direct cast, not a conversion. A non-string value such as an
                        // int throws InvalidCastException, unlike the System.String case, which
                        // goes through Convert.ToString.
                        returnValueYNull.Nilai = (string)nilaiField;
                        break;
                    case "System.String":
                        fieldInfo.SetValue(parentField, Convert.ToString(nilaiField));
                        break;
                    case "System.Nullable`1[System.Int32]":                        
                        // The converted int is boxed, and SetValue accepts a boxed int for an int?
                        // field. A long of 7 stores 7, while a value outside the int range throws
                        // OverflowException.
                        fieldInfo.SetValue(parentField, Convert.ToInt32(nilaiField));
                        break;                    
                    case "System.Nullable`1[System.Int64]":
                        fieldInfo.SetValue(parentField, Convert.ToInt64(nilaiField));
                        break;
                    case "System.Nullable`1[System.Decimal]":
                        fieldInfo.SetValue(parentField, Convert.ToDecimal(nilaiField));
                        break;
                    case "System.Nullable`1[System.DateTime]":
                        // A string value is parsed with the current culture's date format.
                        fieldInfo.SetValue(parentField, Convert.ToDateTime(nilaiField));
                        break;
                    case "System.Drawing.Bitmap":
                        fieldInfo.SetValue(parentField, (Bitmap)nilaiField);
                        break;
                    // Editor writes locate the control exactly as the read side does and pass the
                    // raw value to its property.
                    case "DevExpress.XtraEditors.ComboBoxEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", nilaiField);
                        break;
                    case "DevExpress.XtraEditors.TextEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", nilaiField);
                        break;
                    case "DevExpress.XtraEditors.MemoEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", nilaiField);
                        break;
                    case "DevExpress.XtraEditors.CheckEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("Checked", nilaiField);
                        break;
                    case "DevExpress.XtraEditors.DateEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", nilaiField);
                        break;
                    case "DevExpress.XtraEditors.PictureEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("Image", CommonTool.ByteArrayToImage((byte[])nilaiField));
                        break;
                    case "DevExpress.XtraEditors.SimpleButton":
                        //nothingtodo
                        break;
                    default:
                        throw new ApplicationException("LOGIC ERROR: Type not found! All type has to be found.");
                }
            }
            else //value tidak ada / Object.Null.
            {
                // A null value clears the field. Plain types and editor values are set to null,
                // while KeyID and YNull have their inner member nulled.
                switch (fieldInfo.FieldType.ToString())
                {
                    case "Garnelia.Common.KeyID":
                        KeyID returnValueKeyID = (KeyID)fieldInfo.GetValue(parentField);
                        returnValueKeyID.ID = null;
                        break;
                    case "Garnelia.Common.YNull":
                        YNull returnValueYNull = (YNull)fieldInfo.GetValue(parentField);
                        returnValueYNull.Nilai = null;
                        break;
                    case "System.String":                        
                    case "System.Nullable`1[System.Int32]":
                    case "System.Nullable`1[System.Int64]":
                    case "System.Nullable`1[System.Decimal]":
                    case "System.Nullable`1[System.DateTime]":
                    case "System.Drawing.Bitmap":
                        fieldInfo.SetValue(parentField, null);
                        break;
                    case "DevExpress.XtraEditors.ComboBoxEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", null);
                        break;
                    case "DevExpress.XtraEditors.TextEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", null);
                        break; 
                    case "DevExpress.XtraEditors.MemoEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", null);
                        break;
                    // Checked is a bool, so clearing sets it to false instead of null.
                    case "DevExpress.XtraEditors.CheckEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("Checked", false);
                        break;
                    case "DevExpress.XtraEditors.DateEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("EditValue", null);                        
                        break;
                    case "DevExpress.XtraEditors.PictureEdit":
                        ((Control)parentField).Controls.Find(fieldInfo.Name, true).Single().RefleksiPropertySetValue("Image", null);
                        break;
                    case "DevExpress.XtraEditors.SimpleButton":
                        //nothingtodo
                        break;
                    default:
                        throw new ApplicationException("LOGIC ERROR: Type not found! All type has to be found.");
                }
            }
        } 
        #endregion

        #region Subscribe_To_Event_Handler
        /// <summary>
        /// Cara untuk subscribe / attached ke event dengan mengunakan event handler tanpa melihat UI.
        /// </summary>
        /// <param name="objectPemilikProperty">Object yg akan di subscribe event handlernya</param>
        /// <param name="namaProperty">Nama event</param>
        /// <param name="action">Dengan type void sebagai handler dari Event</param>
        public static void SubscribeToEventHandler(object objectPemilikProperty, string namaProperty, Action action)
        {
            // Looks up a public instance event by name, ignoring case. It builds one expression
            // parameter for each parameter of the handler type's Invoke method. The compiled
            // lambda has exactly the event's delegate type and ignores its arguments, calling only
            // action(). This lets any event signature be attached, such as an EventHandler with
            // (object, EventArgs).
            EventInfo ei = objectPemilikProperty.GetType().GetEvent(namaProperty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // A missing event leaves ei null, and this line then throws NullReferenceException.
            var parameters = ei.EventHandlerType.GetMethod("Invoke").GetParameters().Select(parameter => Expression.Parameter(parameter.ParameterType)).ToArray();
            var del = Expression.Lambda(ei.EventHandlerType, Expression.Call(Expression.Constant(action), "Invoke", Type.EmptyTypes), parameters).Compile();
            ei.AddEventHandler(objectPemilikProperty, del);
        }

        /// <summary>
        /// Cara untuk subscribe / attached ke event dengan mengunakan event handler tanpa melihat UI.
        /// </summary>
        /// <param name="objectPemilikProperty">Object yg akan di subscribe event handlernya</param>
        /// <param name="namaProperty">nama event</param>
        /// <param name="action">Action<object, EventArgs> sebagai handler dari Event.</param>
        public static void SubscribeToEventHandler(object objectPemilikProperty, string namaProperty, Action<Object, System.EventArgs> action)
        {
            // Works like the Action overload above, except the first two event arguments are
            // forwarded to action.
            EventInfo ei = objectPemilikProperty.GetType().GetEvent(namaProperty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            var parameters = ei.EventHandlerType.GetMethod("Invoke").GetParameters().Select(parameter => Expression.Parameter(parameter.ParameterType)).ToArray();
            var actionMethodInfo = action.GetType().GetMethod("Invoke");
            // Expression.Call requires that parameters[0] can be assigned to object and
            // parameters[1] to EventArgs. A KeyEventHandler works because KeyEventArgs derives
            // from EventArgs. A handler with fewer than two parameters throws
            // IndexOutOfRangeException here, and one with unassignable types throws
            // ArgumentException.
            var del = Expression.Lambda(ei.EventHandlerType, Expression.Call(Expression.Constant(action), actionMethodInfo, parameters[0], parameters[1]), parameters).Compile();
            ei.AddEventHandler(objectPemilikProperty, del);
        }        
        #endregion
    }
}
