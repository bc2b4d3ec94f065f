-- Stands in for: a small EA model in the tables of ea_schema.sql: a root package holding a package of requirements (names, notes,
-- status, stereotypes), a connector between two of them, tagged values, and a diagram showing them.
INSERT INTO t_package (Package_ID, Name, Parent_ID, CreatedDate, ModifiedDate, Notes, ea_guid) VALUES
  (1, 'Model', 0, '2024-01-10 09:00:00', '2024-01-10 09:00:00', NULL, '{6F1A2B3C-0000-4000-8000-000000000001}'),
  (2, 'Requirements', 1, '2024-01-10 09:05:00', '2024-01-12 14:30:00', 'System requirements.', '{6F1A2B3C-0000-4000-8000-000000000002}');
INSERT INTO t_object (Object_ID, Object_Type, Name, Note, Package_ID, Stereotype, Status, Version, Author, CreatedDate, ModifiedDate, PDATA1, ea_guid) VALUES
  (1, 'Package', 'Requirements', NULL, 1, NULL, 'Proposed', '1.0', 'admin', '2024-01-10 09:05:00', '2024-01-12 14:30:00', '2', '{6F1A2B3C-0000-4000-8000-000000000002}'),
  (2, 'Requirement', 'Login', 'A user logs in with name and password.', 2, 'functional', 'Approved', '1.0', 'admin', '2024-01-10 10:00:00', '2024-01-11 08:00:00', NULL, '{6F1A2B3C-0000-4000-8000-000000000010}'),
  (3, 'Requirement', 'Session timeout', 'An idle session ends after 15 minutes.', 2, 'functional', 'Proposed', '1.1', 'admin', '2024-01-10 10:10:00', '2024-01-11 08:10:00', NULL, '{6F1A2B3C-0000-4000-8000-000000000011}'),
  (4, 'Requirement', 'Audit log', 'Every login is logged.', 2, NULL, 'Proposed', '1.0', 'admin', '2024-01-10 10:20:00', '2024-01-11 08:20:00', NULL, '{6F1A2B3C-0000-4000-8000-000000000012}');
INSERT INTO t_xref (XrefID, Name, Type, Client, Description) VALUES
  ('{6F1A2B3C-0000-4000-8000-000000000090}', 'Stereotypes', 'element property', '{6F1A2B3C-0000-4000-8000-000000000010}', '@STEREO;Name=functional;FQName=Requirements::functional;@ENDSTEREO;'),
  ('{6F1A2B3C-0000-4000-8000-000000000091}', 'Stereotypes', 'element property', '{6F1A2B3C-0000-4000-8000-000000000011}', '@STEREO;Name=functional;FQName=Requirements::functional;@ENDSTEREO;');
INSERT INTO t_objectproperties (PropertyID, Object_ID, Property, Value, Notes, ea_guid) VALUES
  (1, 1, 'direction', 'FromEa', NULL, '{6F1A2B3C-0000-4000-8000-000000000050}'),
  (2, 2, 'Priority', 'High', NULL, '{6F1A2B3C-0000-4000-8000-000000000051}'),
  (3, 3, 'Priority', 'Medium', NULL, '{6F1A2B3C-0000-4000-8000-000000000052}');
INSERT INTO t_connector (Connector_ID, Name, Direction, Notes, Connector_Type, Stereotype, Start_Object_ID, End_Object_ID, ea_guid) VALUES
  (1, 'refines', 'Source -> Destination', NULL, 'Dependency', 'trace', 3, 2, '{6F1A2B3C-0000-4000-8000-000000000030}');
INSERT INTO t_connectortag (PropertyID, ElementID, Property, VALUE, NOTES, ea_guid) VALUES
  (1, 1, 'Rationale', 'Timeout applies to logged-in sessions', NULL, '{6F1A2B3C-0000-4000-8000-000000000053}');
INSERT INTO t_diagram (Diagram_ID, Package_ID, Diagram_Type, Name, Notes, CreatedDate, ModifiedDate, ea_guid) VALUES
  (1, 2, 'Logical', 'Requirements', NULL, '2024-01-10 11:00:00', '2024-01-12 14:30:00', '{6F1A2B3C-0000-4000-8000-000000000040}');
INSERT INTO t_diagramobjects (Diagram_ID, Object_ID, RectTop, RectLeft, RectRight, RectBottom, Sequence, Instance_ID) VALUES
  (1, 2, -50, 100, 210, -120, 1, 1),
  (1, 3, -200, 100, 210, -270, 2, 2);
INSERT INTO t_diagramlinks (DiagramID, ConnectorID, Geometry, Style, Instance_ID) VALUES (1, 1, 'SX=0;SY=0;EX=0;EY=0;', 'Mode=3;', 1);
-- The explicit keys above leave the key sequences behind; new rows take the next free keys.
SELECT setval(pg_get_serial_sequence('t_package', 'package_id'), 2), setval(pg_get_serial_sequence('t_object', 'object_id'), 4),
  setval(pg_get_serial_sequence('t_objectproperties', 'propertyid'), 3), setval(pg_get_serial_sequence('t_connector', 'connector_id'), 1),
  setval(pg_get_serial_sequence('t_connectortag', 'propertyid'), 1), setval(pg_get_serial_sequence('t_diagram', 'diagram_id'), 1),
  setval(pg_get_serial_sequence('t_diagramobjects', 'instance_id'), 2), setval(pg_get_serial_sequence('t_diagramlinks', 'instance_id'), 1);
