/*
 * Holds the animation settings for one note: a type, how it starts, a duration and an option, all
 * set together by SetAttribute after construction. The static checks sort animation types into an
 * entering group and a leaving group. GetNoteAniType folds each in/out pair into one effect kind,
 * so the direction has to come from those checks instead. Duplicate copies the four settings but
 * keeps the same note.
 */
using System;


namespace DalvoTro
{
    /*class Animation
	定义动画的类
    */
    public class Animation
    {
        /// <summary>
        /// Given only at construction and never replaced, since no setter exists. Duplicate passes
        /// this same reference, so every copy acts on the same note.
        /// </summary>
        private CNoteObject actObject;      //和该动画相关联的note对象

        private int duration;//持续时间
        private TypeOfAniStart startType;//开始动画的类型
        private TypeOfAni aniType;//动画类型
        /// <summary>
        /// Stored and copied as given; this class never reads its meaning.
        /// </summary>
        private int aniOption; // 动画参数

        internal Animation(CNoteObject actObject)
        {
            this.actObject = actObject;
        }
        /// <summary>
        /// Replaces all four settings at once with no checks, so a negative or zero duration is
        /// kept as passed.
        /// </summary>
        internal void SetAttribute(TypeOfAni aniType, TypeOfAniStart startType, int duration,int option)
        {
            this.aniType = aniType;
            this.startType = startType;
            this.duration = duration;
            this.aniOption = option;
        }
        /// <summary>
        /// Only appear, fadeIn, flyIn and ZoomIn give true. A type in neither this group nor
        /// IsEndAni's makes both methods return false.
        /// </summary>
        public static bool IsStartAni(TypeOfAni type)//判断是否为启动动作
        {
            switch (type)
            {
                case TypeOfAni.appear:
                case TypeOfAni.fadeIn:
                case TypeOfAni.flyIn:
                case TypeOfAni.ZoomIn:
                    return true;
                default:
                    return false;
            }
        }
        public static bool IsEndAni(TypeOfAni type) //判断是否为结束动作
        {
            switch (type)
            {
                case TypeOfAni.disappear:
                case TypeOfAni.fadeOut:
                case TypeOfAni.flyOut:
                case TypeOfAni.ZoomOut:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each in/out pair maps to one kind. For example, flyIn and flyOut both give Fly, so the
        /// result alone cannot tell entering from leaving.
        /// </summary>
        public TypeOfNoteAni GetNoteAniType()
        {
            switch (this.aniType)
            {
                case TypeOfAni.appear:
                case TypeOfAni.disappear:
                    return TypeOfNoteAni.NoEffect;
                case TypeOfAni.fadeIn:
                case TypeOfAni.fadeOut:
                    return TypeOfNoteAni.Fade;
                case TypeOfAni.flyIn:
                case TypeOfAni.flyOut:
                    return TypeOfNoteAni.Fly;
                case TypeOfAni.ZoomIn:
                case TypeOfAni.ZoomOut:
                    return TypeOfNoteAni.Zoom;
                // Any type outside the eight listed falls back to NoEffect, the same as appear and
                // disappear.
                default:
                    return TypeOfNoteAni.NoEffect;
            }

        }

        /// <summary>
        /// The copy points to the same actObject as the original. Changing the copy's settings
        /// leaves the original alone, but both animate the same note.
        /// </summary>
        public Animation Duplicate()
        {
            Animation newAni = new Animation(this.actObject);
            newAni.Duration = this.duration;
            newAni.StartType = this.startType;
            newAni.AniType = this.aniType;
            newAni.aniOption = this.aniOption;

            return newAni;
        }

        internal string AniTypeStr
        {
            get
            {
                // Upper-cases only the first character: fadeIn gives "FadeIn" and ZoomIn stays
                // "ZoomIn". A value that is not a defined member prints as its number, for example
                // "7", which is returned unchanged.
                string typeStr = this.aniType.ToString();
                return typeStr.Substring(0, 1).ToUpper() + typeStr.Substring(1);
            }
        }

        internal CNoteObject ActObject
        {
            get
            {
                return this.actObject;
            }
        }

        internal int Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }
        internal TypeOfAni AniType
        {
            get
            {
                return this.aniType;
            }
            set
            {
                this.aniType = value;
            }
        }
        internal int AniOption
        {
            get
            {
                return this.aniOption;
            }
            set
            {
                this.aniOption = value;
            }
        }

        internal TypeOfAniStart StartType
        {
            get
            {
                return this.startType;
            }
            set
            {
                this.startType = value;
            }
        }

    }

}
