using System;
using System.Linq;
using System.Windows.Forms;
using ErrorLib;
using ErrorLib.ErrorMsg;
using Validator;

namespace BaseLib.EntityDialogs
{
    static class EntityDialogHelper
    {
        // Поиск контрола не имеющего левых и верхних соседей(по этой границе делим форму на колонки)
        private static Control GetNextControl(int minX, int minY, Control.ControlCollection controls)
        {
            // Only tab-stop controls strictly right of minX and strictly below minY are
            // candidates, so a control sitting exactly on either bound is skipped.
            var controlstmp = from item in controls.Cast<Control>()
                              where item.Left > minX && item.Top > minY && item.TabStop
                              select item;

            if (controlstmp.Count() > 0)
            {

                var minLeft = controlstmp.Select(item => item.Left).Min();
                var minTop = controlstmp.Select(item => item.Top).Min();

                // The leftmost column and topmost row are taken separately, so a match exists only
                // when one control is both; a staggered layout or two controls at the same corner
                // yields null.
                var tmp = from item in controlstmp
                            where item.Left == minLeft && item.Top == minTop
                            select item; 

                if (tmp.Count() == 1)
                {
                    return tmp.First();
                }
                else
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Automatically sort TabOrder for sorted dialog control's collection with defined size(max height and with)
        /// </summary>
        /// <param name="control">Sorted Collection</param>
        /// <param name="size">Defined Size</param>
        internal static void SetTabOrder(Control.ControlCollection control, System.Drawing.Size size)
        {
            // флаг для того что бы первый найденный контрол не проверять
            bool flag = true;
            
            // первый элемент в столбце
            Control first = null;

            // следующий доступный номер отображения
            int i = 0;

            // Runs pixel by pixel up to the given size, so controls beyond size.Width or
            // size.Height never get a new TabIndex.
            for (int row = 0; row < size.Height; row++)
            {
                for (int col = 0; col < size.Width; col++)
                {
                    // The scan position is passed as the exclusive lower bound, so each row and
                    // column step asks for the next control past that point.
                    var tmp = GetNextControl(col, row, control);

                    if (tmp != null)
                    {
                        // назначения иднекса отображения
                        tmp.TabIndex = i;
                        i++;

                        // значения на сколько в ширину сместится поиск в строке
                        col = tmp.Left + tmp.Width;

                        // первый элемент столбца
                        if (flag)
                        {
                            first = tmp;
                            flag = false;
                        }
                    }
                    else
                    {
                        // если первого результата не было
                        if (first == null)
                        {
                            // Nothing found and no control earlier in this pass ends this row and
                            // moves on one pixel down.
                            break;
                        }
                        
                        // значения на на сколько надо спуститься вниз для поиска
                        // результат первого эелемента + его высота
                        row = first.Top + first.Height;
                        break;
                    }
                }
                // The reset lets the next row pass record its own first control for the vertical
                // jump.
                flag = true;
                first = null;
            }
        }

        internal static void MsgInvalidData()
        {
            ExceptionForm.Show(FlexiCRMSeverity.Warning, FlexiCRMFacilityCode.UserInterface, FlexiCRMErrorCode.InvalidEntityDialogData);
        }

        internal static void MsgInvalidData(string msg)
        {
            MessageBox.Show(msg, EntityDialogsRes.EntityMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal static bool MsgOnNullEntity(ModelLayer.Model entityToCheck)
        {
            if (entityToCheck != null) return true;

            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.UserInterface, FlexiCRMErrorCode.NullObject);
            return false;
        }

        internal static bool MsgOnNullEntity(ProxyService.EditContext.EditContextBase entityToCheck)
        {
            if (entityToCheck != null) return true;

            ExceptionForm.Show(FlexiCRMSeverity.Error, FlexiCRMFacilityCode.UserInterface, FlexiCRMErrorCode.NullObject);
            return false;
        }

        internal static bool IsAllValid(Form form, params IValidator[] exceptions)
        {
            return IsAllValid(form.Controls, exceptions);
        }

        internal static bool IsAllValid(Control.ControlCollection controlCollection, params IValidator[] exceptions)
        {

            foreach (Control control in controlCollection)
            {
                //ничего не делаем с исключениями
                if (control is IValidator iValidator)
                {
                    // Listed exceptions and valid controls are skipped; the first invalid one
                    // stops the whole check.
                    if (exceptions.Contains(iValidator) || iValidator.IsValid) continue;

                    //выйдем на первого родителя TabPagen если он есть
                    for (var parent = control.Parent; parent != null; parent = parent.Parent)
                    {
                        if (parent is TabPage)
                        {
                            TabPage tabPageParenrt = parent as TabPage;
                            ((TabControl)tabPageParenrt.Parent).SelectedTab = tabPageParenrt;
                        }
                    }

                    return false;
                }

                // Containers are searched recursively, so validators inside panels and tab pages
                // count too.
                if (control != null && !IsAllValid(control.Controls, exceptions))
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Under normal circumumialbe VerticalScroll dont work without Show
        /// </summary>
        /// <param name="form"></param>
        internal static void TabPageBindingWorkaround(Form form)
        {
            // Pages are shown only once the form loads, because handles must exist before their
            // contents can bind.
            form.Load += EntityDialogHelper_FormWithTabLoad;
        }

        static void EntityDialogHelper_FormWithTabLoad(object sender, EventArgs e)
        {
            foreach (var control in (sender as Form).Controls)
            {
                if (control is TabControl)
                {
                    foreach (var tabPage in (control as TabControl).TabPages)
                    {
                        ((TabPage)tabPage).Show();
                    }
                }
            }
        }
        
        /// <summary>
        /// Максимальный размер для паспортов в байтах
        /// </summary>
        public const int MaxAttachmentSizePassport = 2097152;  //2097152 = 2 048 * 1 024 = 2 Mб
        /// <summary>
        /// Максимальный размер для приказов в байтах
        /// </summary>
        public const int MaxAttachmentSizeDecree = 2097152;  //2097152 = 2 048 * 1 024 = 2 Mб
        /// <summary>
        /// Максимальный размер для ИНН в байтах
        /// </summary>
        public const int MaxAttachmentSizeINN = 1048576;  //1048576 = 1 024 * 1 024 = 1 Mб
        /// <summary>
        /// Максимальный размер для Выписки с ЕГРПОУ
        /// </summary>
        public const int MaxAttachmentSizeOffID = 1048576;  // 1 Mb
        /// <summary>
        /// макисмальный размер для скана власно-подписной кодовой карты
        /// </summary>
        public const int MaxAttachmentSizeSignScan = 1048576 * 4; //4 Mb

        /// <summary>
        /// максимально допустимый размер для фотографии сотрудника
        /// </summary>
        public const int MaxAttachmentSizePhoto = 1048576 * 4; //4 Mb


        /// <summary>
        /// Получить размер вложения
        /// </summary>
        /// <param name="attachment">Вложение</param>
        /// <returns></returns>
        private static int GetAttachmentSize(byte[] attachment)
        {
            // A missing attachment counts as zero bytes, so it never exceeds a limit.
            if (attachment == null)
            {
                return 0;
            }

            return attachment.Length;
        }

        /// <summary>
        /// Проверка того, большой ли размер вложения
        /// </summary>
        /// <param name="attachment">Вложение</param>
        /// <returns></returns>
        public static bool IsAttachmentSizeTooBig(byte[] attachment, int maxAttachmentSize)
        {
            // A size equal to the limit is still accepted; only strictly larger fails.
            return GetAttachmentSize(attachment) > maxAttachmentSize;
        }

        /// <summary>
        /// Отформатировать максимальный размер Мб для вывода пользователю
        /// </summary>
        /// <returns></returns>
        public static string FormatAttachmentSizeMegabytes(int maxAttachmentSize)
        {
            // Integer division truncates, so a limit under 1 MB prints as 0 and 1.5 MB prints as
            // 1.
            int maxAttachmentSizeMegabytes = maxAttachmentSize / 1048576;
            return string.Format("{0} Мб", maxAttachmentSizeMegabytes);
        }

        /// <summary>
        /// допустимые в номере приказа символы, кроме букв и цифр
        /// </summary>
        private static char[] validChars = { '.', ':', '/', '\\', '-', '#'};

        /// <summary>
        /// Проверка номера приказа на допустимые символы (буквы, цифры и разделители)
        /// </summary>
        /// <param name="decreeNumber"></param>
        /// <returns></returns>
        internal static bool IsDecreeNumberValid(string decreeNumber)
        {
            // An empty number passes, since there is no character to reject.
            foreach (var c in decreeNumber)
            {
                if (!validChars.Contains(c) && !Char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Проверить, что между датами прошло не менее заданного количества лет.
        /// </summary>
        /// <param name="maxDate"></param>
        /// <param name="minDate"></param>
        /// <returns></returns>
        internal static bool CompareDate(DateTime maxDate, DateTime minDate, int yearsMinimum)
        {
            // Both dates drop their time before the conversion, so only calendar days are
            // compared.
            var maxDateUTC = maxDate.Date.ToUniversalTime();
            var minDateUTC = minDate.Date.ToUniversalTime();

            // AddYears on 29 Feb lands on 28 Feb in a non-leap year, so such a birthday meets the
            // minimum a day early.
            minDateUTC = minDateUTC.AddYears(yearsMinimum);

            return maxDateUTC >= minDateUTC;
        }

        /// <summary>
        /// Расставить обработчики на нажатие клавиш для контрола TextBox
        /// </summary>
        /// <param name="textBox">Элемент</param>
        internal static void SetNumberOnlyTextBox(TextBox textBox)
        {
            textBox.KeyPress += textBox_KeyPress;
        }

        static void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // управляющие символы (backspace, delete) не трогаем
            if (!Char.IsControl(e.KeyChar))
            {
                // Разрешим ввод только цифр с клавиатуры
                e.Handled = !Char.IsDigit(e.KeyChar);
            }
        }

        /// <summary>
        /// Max Photo Size
        /// </summary>
        public static System.Drawing.Size MaxPhotoSize => new System.Drawing.Size(360, 450);

        /// <summary>
        /// Max SignScan Size
        /// </summary>
        public static System.Drawing.Size MaxSignSize => new System.Drawing.Size(375, 150);

        /// <summary>
        /// Check that image size did not exceeded size given
        /// </summary>
        /// <param name="image"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static bool CheckSize(System.Drawing.Image image, System.Drawing.Size size)
        {
            if (image != null)
                return (image.Size.Width <= size.Width && image.Size.Height <= size.Height);
            else
                return true;
        }
    }
}
