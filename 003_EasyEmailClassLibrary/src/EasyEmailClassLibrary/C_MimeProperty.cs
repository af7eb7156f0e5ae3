/*
 * Represents one MIME header field. The constructor keeps the raw text in FullValue and stores in
 * Value the same text with RFC 2047 encoded words decoded by DecodeValue, leaving in
 * PropertyEncoding the encoding chosen for the last encoded word. ContentTypeToLowerCase and
 * ContentSubTypeToLowerCase parse Value again on every call to split a type/subtype value.
 * Parameters, PropertyIndex and ReceivedDate are stored for callers and are not read by this code.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EasyEmailClassLibrary
{
    public class C_MimeProperty
    {
        private string _name;
        private string _value;

        private string _contentType;
        private string _contentSubType;

        private string _fullValue;

        private int _propertyIndex;
        private System.Text.Encoding _propertyEncoding = System.Text.Encoding.UTF8;
        private DateTime _receivedDate = DateTime.MinValue;
        private SortedList<string, string> _parameters = new SortedList<string, string>();

        /// <summary>
        /// DecodeValue receives the encoding field by reference, so the UTF-8 default remains when
        /// the value contains no encoded word.
        /// </summary>
        public C_MimeProperty(string name, string value)
        {
            _name = name;
            _value = value;
            _fullValue = value;

            value = DecodeValue(value, ref _propertyEncoding);
            _value = value;
        }

        /// <summary>
        /// Repeatedly finds =? and the next ?= after it and replaces that whole span with its
        /// decoded text, then searches again from the start of the changed string. Text between
        /// encoded words, including spaces, is kept. A null value is returned as null.
        /// </summary>
        public static string DecodeValue(string value, ref System.Text.Encoding propertyEncoding)
        {
            if (value != null)
            {
                int i1 = value.IndexOf("=?");
                int i2 = -1;

                if (i1 >= 0)
                {
                    i2 = value.IndexOf("?=", i1);
                }

                while (i1 >= 0 && i1 < i2)
                {
                    string _decodedString = value.Substring(i1 + 2, i2 - i1 - 2);
                    string[] _simpleHeaderPropertyParts = _decodedString.Split(new string[] { "?" }, StringSplitOptions.None);

                    // A Q-encoded word whose text begins with = has its first ?= right after the
                    // Q, leaving only two pieces; in =?utf-8?Q?=41?=, for example, the search
                    // moves on to the closing ?= so the split yields charset, Q and text.
                    if (_simpleHeaderPropertyParts.Length == 2 && _simpleHeaderPropertyParts[1].Length == 1)
                    {
                        i2 = value.IndexOf("?=", i2 + 1);
                        _decodedString = value.Substring(i1 + 2, i2 - i1 - 2);
                        _simpleHeaderPropertyParts = _decodedString.Split(new string[] { "?" }, StringSplitOptions.None);
                    }

                    string _finalString = _decodedString;

                    if (_simpleHeaderPropertyParts.Length > 0)
                    {
                        try
                        {
                            try
                            {
                                // The charset is tried first as a name, then as a numeric code
                                // page, and UTF-8 is used when both fail.
                                propertyEncoding = System.Text.Encoding.GetEncoding(_simpleHeaderPropertyParts[0]);
                            }
                            catch
                            {
                                try
                                {
                                    int _codePage = Int32.Parse(_simpleHeaderPropertyParts[0]);
                                    propertyEncoding = System.Text.Encoding.GetEncoding(_codePage);
                                }
                                catch
                                {
                                    propertyEncoding = System.Text.Encoding.UTF8;
                                }
                            }

                            // With fewer than three pieces, or an encoding letter other than Q or
                            // B, the text between the markers replaces the word without decoding.
                            if (_simpleHeaderPropertyParts.Length > 2)
                            {
                                if (_simpleHeaderPropertyParts[1].ToUpper() == "Q")
                                {
                                    _finalString = C_QuotedPrintable.DecodeQuotedPrintable(_simpleHeaderPropertyParts[2], propertyEncoding);
                                }

                                if (_simpleHeaderPropertyParts[1].ToUpper() == "B")
                                {
                                    byte[] _bytes = null;
                                    try
                                    {
                                        _bytes = Convert.FromBase64String(_simpleHeaderPropertyParts[2]);
                                    }
                                    catch
                                    {
                                        // Base64 text with its padding removed is retried with ==
                                        // appended; if that also fails, the outer catch leaves the
                                        // undecoded text.
                                        _bytes = Convert.FromBase64String(_simpleHeaderPropertyParts[2] + "==");
                                    }

                                    _finalString = propertyEncoding.GetString(_bytes);
                                }
                            }
                        }
                        catch { }
                    }

                    // The removed length is the inner text plus the four marker characters =? and
                    // ?=.
                    value = value.Remove(i1, _decodedString.Length + 4);
                    value = value.Insert(i1, _finalString);

                    i1 = value.IndexOf("=?");
                    if (i1 >= 0)
                    {
                        i2 = value.IndexOf("?=", i1);
                    }
                    else
                    {
                        i2 = -1;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Parameters
        /// </summary>
        public SortedList<string, string> Parameters
        {
            get
            {
                return _parameters;
            }
        }

        /// <summary>
        /// Property index in mime part.
        /// </summary>
        public int PropertyIndex
        {
            get
            {
                return _propertyIndex;
            }
            set
            {
                _propertyIndex = value;
            }
        }

        /// <summary>
        /// Property with parameters
        /// </summary>
        public string FullValue
        {
            get
            {
                return _fullValue;
            }
            set
            {
                _fullValue = value;
            }
        }

        /// <summary>
        /// Received date
        /// </summary>
        public DateTime ReceivedDate
        {
            get
            {
                return _receivedDate;
            }
            set
            {
                _receivedDate = value;
            }
        }

        /// <summary>
        /// MIME message part encoding
        /// </summary>
        public System.Text.Encoding PropertyEncoding
        {
            get
            {
                return _propertyEncoding;
            }
            set
            {
                _propertyEncoding = value;
            }
        }

        /// <summary>
        /// Splits at the first / and the first semicolon, so text/html; charset=x gives the type
        /// text and the subtype html. With no slash, or a slash at index 0, the whole value becomes
        /// the type and the subtype is null.
        /// </summary>
        private void ParseValue(string value)
        {
            if (value != null)
            {
                int _pos1 = value.IndexOf('/');

                if (_pos1 > 0)
                {
                    int _pos2 = value.IndexOf(';');

                    _contentType = value.Substring(0, _pos1);

                    if (_pos2 < 0)
                    {
                        _contentSubType = value.Substring(_pos1 + 1);
                    }
                    else
                    {
                        _contentSubType = value.Substring(_pos1 + 1, _pos2 - _pos1 - 1);
                    }
                }
                else
                {
                    _contentType = value;
                    _contentSubType = null;
                }
            }
            else
            {
                _contentType = null;
                _contentSubType = null;
            }
        }

        /// <summary>
        /// Property name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Property value
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Property value as lower case
        /// </summary>
        public string ToLowerCase()
        {
            if (_value != null)
            {
                return _value.ToLower();
            }

            return null;
        }

        /// <summary>
        /// Content type value as lower case
        /// </summary>
        public string ContentTypeToLowerCase()
        {
            if (String.IsNullOrEmpty(_value))
            {
                // Overwrites Value itself, so an empty or null property reports unknown from this
                // call and from every later one.
                _value = "unknown/unknown";
            }
            ParseValue(_value);
            
            if (_contentType != null)
            {
                return _contentType.ToLower();
            }

            return null;
        }

        /// <summary>
        /// Content sub type value as lower case
        /// </summary>
        public string ContentSubTypeToLowerCase()
        {
            // No default is applied here: a null Value, or a value without a slash after its first
            // character, yields null.
            ParseValue(_value);

            if (_contentSubType != null)
            {
                return _contentSubType.ToLower();
            }

            return null;
        }
    }
}
