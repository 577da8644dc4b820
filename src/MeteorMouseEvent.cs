/*
 * Delivers mouse events typed to Meteor, so click handlers receive the Meteor directly.
 */
using EduUtils.Events;

public class MeteorMouseEvent : GenericMouseEvent<Meteor> {
}
