/*
 * Wraps one linked GL program built from an IShaders set. The constructor attaches the set's
 * shaders and links them, records a location for each listed uniform the program has, then
 * detaches and deletes the shader objects. Drawing code then calls Use or ProceedParameters, which
 * makes the program current and sends typed values to the recorded uniforms by name. Each call
 * needs a current GL context.
 */
using System;
using System.Collections.Generic;

using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace SylaNor.Maps.OTK
{
    public sealed class ShaderProgram
    {
		int _handle;
		/// <summary>
		/// Maps a uniform name to its location; filled once in the constructor and holding only
		/// locations of zero or more.
		/// </summary>
		Dictionary<string, int> _uniformLocations;

		public ShaderProgram(IShaders shaders)
		{
			_handle = GL.CreateProgram();

			foreach (Shader shader in shaders.Shaders)
				GL.AttachShader(_handle, shader.Handle);

			GL.LinkProgram(_handle);
			GL.GetProgramInfoLog(_handle, out string info);

			// A non-empty link log only breaks into an attached debugger; nothing throws, so a
			// failed link still yields an object.
			if (!string.IsNullOrEmpty(info) && System.Diagnostics.Debugger.IsAttached)
			{
				System.Diagnostics.Debugger.Break();
			}

			_uniformLocations = new Dictionary<string, int>();

			// Получить параметры шейдерной программы
			foreach (string uniform in shaders.Uniforms)
			{
				
				int uniformlocation = GetUniformLocation(uniform);
				// −1 means the linked program has no active uniform of that name, including one
				// the linker dropped as unused; leaving it out of the map makes later sets for
				// that name do nothing. A name listed twice makes Add throw.
				if (uniformlocation < 0)
				{
					HelperOGL.EnsureNoError();
					continue;
				}
				_uniformLocations.Add(uniform, uniformlocation);
			}

			// Очистка
			foreach (Shader shader in shaders.Shaders)
			{
				// The linked program no longer needs the shader objects, so they are deleted; the
				// IShaders instance's handles are then gone and cannot build a second program.
				GL.DetachShader(_handle, shader.Handle);
				GL.DeleteShader(shader.Handle);

			}
		}

		public int GetAttribLocation(string attribName)
		{
			return GL.GetAttribLocation(_handle, attribName);
		}
		public int GetUniformLocation(string uniformName)
		{
			return GL.GetUniformLocation(_handle, uniformName);
		}
		public void BindAttribLocation(int p, string name)
		{
			GL.BindAttribLocation(_handle, p, name);
		}
		public void Use()
		{
			GL.UseProgram(_handle);
		}
		public void ProceedParameters(List<Tuple<string, object>> mandatory_shader_params, params Tuple<string, object>[] optional_shader_params)
		{
			// Uniform calls target the current program, so Use must come first; a later tuple with
			// the same name overwrites an earlier one.
			Use();

			foreach (var t in mandatory_shader_params)
				if (_uniformLocations.ContainsKey(t.Item1))
					ProceedParameter(t.Item1, t.Item2);

			foreach (var t in optional_shader_params)
				if (_uniformLocations.ContainsKey(t.Item1))
					ProceedParameter(t.Item1, t.Item2);
		}	
		/// <summary>Sets one uniform by name (as ProceedParameter).</summary>
		public void SetUniform(string name, object value) => ProceedParameter(name, value);

		public void ProceedParameter(string name, object value)
		{
			if (!_uniformLocations.ContainsKey(name))
				return;
			int id = _uniformLocations[name];

			// Dispatches on the boxed runtime type, and any other type, such as double, bool or
			// Color4, uploads nothing; matrices are sent untransposed.
			if (value is OpenTK.Matrix4)
			{
				var matrix = (OpenTK.Matrix4)value;
				GL.UniformMatrix4(id, false, ref matrix);
			}
			else if (value is OpenTK.Matrix2)
			{
				var matrix = (OpenTK.Matrix2)value;
				GLX.UniformMatrix2(id, false, ref matrix);

			}
			else if (value is OpenTK.Vector2)
			{
				GL.Uniform2(id, (OpenTK.Vector2)value);
			}
			else if (value is OpenTK.Vector3)
			{
				GL.Uniform3(id, (OpenTK.Vector3)value);
			}
			else if (value is OpenTK.Vector4)
			{
				GL.Uniform4(id, (OpenTK.Vector4)value);
			}
			else if (value is int)
			{
				GL.Uniform1(id, (int)value);
			}
			else if (value is float)
			{
				GL.Uniform1(id, (float)value);
			}

			HelperOGL.EnsureNoError();
		}
		public void Destroy()
		{
			if (_handle != 0)
			{
			}
		}
    }
}
