/*
 * Defines two drawable entities: a block insert that places a resource bundle's definitions as
 * attribute instances, and a straight line segment with a thickness. The insert makes one
 * BlockInstance per definition when built, and Update later recomputes each instance from the
 * insert's position, scale, rotation and normal. AssignHandles passes a running handle through the
 * end sequence, then each attribute, then the base entity. Both Clone methods copy the shared
 * entity properties through the public setters.
 */
namespace Geometry
{
    public sealed class BlockInsert : Entity
    {
        private readonly AttributeSet endSequence;
        private ResourceBundle block;
        private Vector3 position;
        private Vector3 scale;
        private double rotation;
        private System.Collections.Generic.List<BlockInstance> attributes;

        /// <summary>
        /// Leaves block unset and does not assign scale or rotation. Update reads block.Origin, so
        /// Block has to be set before Update runs.
        /// </summary>
        internal BlockInsert() :
                base(EntityKind.Insert, TextResources.GetText(3288))
        {
            endSequence = new AttributeSet();
            attributes = new System.Collections.Generic.List<BlockInstance>();
        }

        public BlockInsert(ResourceBundle block) :
            this(block, Vector3.Zero)
        {
        }

        public BlockInsert(ResourceBundle block, Vector2 position) :
            this(block, new Vector3(position.X, position.Y, 0))
        {
        }

        public BlockInsert(ResourceBundle block, Vector3 position) :
            base(EntityKind.Insert, TextResources.GetText(3288))
        {
            // The null check comes before block.Definitions is read below.
            if (block == null)
                throw new System.ArgumentNullException(TextResources.GetText(8400));

            this.block = block;
            this.position = position;
            scale = new Vector3(1, 1, 1);
            rotation = 0;
            endSequence = new AttributeSet();
            attributes = new System.Collections.Generic.List<BlockInstance>();

            foreach (BlockDefinition definition in block.Definitions.Values)
            {
                BlockInstance attribute = new BlockInstance(definition);
                // Only translation is applied here; scale and rotation wait for Update. Example: a
                // definition at (5,2,0), a bundle origin at (1,1,0) and an insert at (10,10,0)
                // give (14,11,0).
                attribute.Position = definition.Position + this.position - this.block.Origin;
                attributes.Add(attribute);
            }
        }

        public System.Collections.Generic.List<BlockInstance> Attributes
        {
            get
            {
                return attributes;
            }
            internal set
            {
                attributes = value;
            }
        }

        public ResourceBundle Block
        {
            get
            {
                return block;
            }
            internal set
            {
                block = value;
            }
        }

        public Vector3 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public Vector3 Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                // Rotation is in degrees, as the conversion in Update shows. Every stored value
                // goes through NormalizeAngle.
                rotation = Geometry2.NormalizeAngle(value);
            }
        }

        internal AttributeSet EndSequence
        {
            get
            {
                return endSequence;
            }
        }

        /// <summary>
        /// Instances whose Definition is null are skipped and keep their current values. Call this
        /// after changing Position, Scale, Rotation or Normal so the attributes follow.
        /// </summary>
        public void Update()
        {
            foreach (BlockInstance attribute in attributes)
            {
                BlockDefinition definition = attribute.Definition;

                if (definition != null)
                {
                    // The insertion point is the position transformed by the entity's Normal,
                    // using the default offset and scale.
                    Vector3 insertionPoint = Geometry2.Transform(position, Normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);
                    // Multiplying by π/180 converts the degree rotation to radians.
                    double sine = System.Math.Sin(rotation * 0.017453292519943295), cosine = System.Math.Cos(rotation * 0.017453292519943295);
                    // The vector from the definition to the bundle origin is scaled per axis and
                    // then rotated in the XY plane; Z is only scaled. Example: origin (0,0),
                    // definition (2,0), unit scale and 90°: dx=-2 and dy=0, so the offset is
                    // (0,-2) and the attribute lands at the insertion point plus (0,2).
                    double dx = (block.Origin.X - definition.Position.X) * scale.X;
                    double dy = (block.Origin.Y - definition.Position.Y) * scale.Y;

                    Vector3 offset =
                        new Vector3(
                            dx * cosine - dy * sine, dx * sine + dy * cosine,
                            (block.Origin.Z - definition.Position.Z) * scale.Z);
                    attribute.Position = insertionPoint - offset;
                    attribute.Rotation = definition.Rotation + rotation;
                    // Text height follows the Y scale; the width factor, relative to the height,
                    // takes the ratio of the X scale to the Y scale.
                    attribute.Height = definition.Height * scale.Y;
                    // If scale.Y is zero, double division yields infinity or NaN.
                    attribute.WidthFactor = definition.WidthFactor * scale.X / scale.Y;
                    attribute.Normal = Normal;
                }
            }
        }

        internal override long AssignHandles(long handle)
        {
            // Each call returns the handle to pass to the next one, so the end sequence is
            // numbered first, then the attributes in list order, then the insert itself.
            handle = endSequence.AssignHandles(handle);

            foreach (BlockInstance attribute in attributes)
            {
                handle = attribute.AssignHandles(handle);
            }

            return base.AssignHandles(handle);
        }

        public override object Clone()
        {
            // Each attribute is cloned, so the copy does not share instances with the original.
            System.Collections.Generic.List<BlockInstance> copies = new System.Collections.Generic.List<BlockInstance>();

            foreach (BlockInstance attribute in attributes)
            {
                copies.Add((BlockInstance)attribute.Clone());
            }

            BlockInsert insert = new BlockInsert(block, position);

            insert.Layer = layer;
            insert.Linetype = linetype;
            insert.Color = color;
            insert.Lineweight = lineweight;
            insert.Transparency = transparency;
            insert.Normal = normal;
            insert.LinetypeScale = linetypeScale;
            insert.Scale = scale;
            // The setter normalizes the angle again; the value is already normalized, so it does
            // not change.
            insert.Rotation = rotation;
            insert.Attributes = copies;
            return insert;
        }
    }

    public sealed class LineEntity : Entity
    {
        private Vector3 startPoint;
        private Vector3 endPoint;
        private double thickness;

        public LineEntity() :
            this(Vector3.Zero, Vector3.Zero)
        {
        }

        public LineEntity(Vector2 startPoint, Vector2 endPoint) :
            this(new Vector3(startPoint.X, startPoint.Y, 0), new Vector3(endPoint.X, endPoint.Y, 0))
        {
        }

        public LineEntity(Vector3 startPoint, Vector3 endPoint) :
            base(EntityKind.Line, TextResources.GetText(3301))
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            // A thickness of zero is the default for every constructor.
            thickness = 0;
        }

        public Vector3 StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        public Vector3 EndPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                endPoint = value;
            }
        }

        public double Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                thickness = value;
            }
        }

        public override object Clone()
        {
            // Starts from a zero-length line and then overwrites every property, so the copy does
            // not depend on the default constructor's values.
            LineEntity line = new LineEntity();

            line.Layer = layer;
            line.Linetype = linetype;
            line.Color = color;
            line.Lineweight = lineweight;
            line.Transparency = transparency;
            line.Normal = normal;
            line.LinetypeScale = linetypeScale;
            line.StartPoint = startPoint;
            line.EndPoint = endPoint;
            line.Thickness = thickness;
            return line;
        }
    }
}
